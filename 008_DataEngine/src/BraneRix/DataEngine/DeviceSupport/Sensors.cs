/*
 * Keeps an in-memory list of sensors, lets callers look them up by name, signal type, main type or
 * category, and saves them to and loads them from IData stores. Load appends global sensors, which
 * it marks global and relabels, and then local sensors; it never clears what is already held. Save
 * replaces the local store with every non-global sensor of the concrete Sensor type. Remove
 * refuses global sensors, so once loaded they stay in the list until Clear is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.ComponentModel;

namespace BraneRix.DataEngine.DeviceSupport
{
    public class Sensors : ISensors
    {
        /// <summary>
        /// The list keeps insertion order, so each Find overload returns the earliest matching
        /// sensor: global sensors from Load come before local ones.
        /// </summary>
        private readonly List<ISensor> _sensorList = new List<ISensor>();

        public Sensors()
        {
            
        }        

        /// <summary>
        /// Unlike Add, this skips the duplicate-name check, so a sensor added here can share a name
        /// with one already held.
        /// </summary>
        public ISensor CreateNew(bool add)
        {
            ISensor sensor = new Sensor();
            if (add)
            {
                _sensorList.Add(sensor);
            }
            return sensor;
        }        

        public void Add(ISensor sensor)
        {
            if (sensor == null) return;
            // Duplicate names are dropped. Find returns null for a null or empty name, so unnamed
            // sensors are always added, however many there are.
            if (Find(sensor.Name) != null) return;
            _sensorList.Add(sensor);
        }

        public bool Remove(ISensor sensor)
        {
            // The checks short-circuit: null and global sensors give false without touching the
            // list. A sensor that is not in the list also gives false.
            return sensor != null && !sensor.IsGlobal && _sensorList.Remove(sensor);
        }

        public void Clear()
        {
            _sensorList.Clear();
        }

        #region Public Properties

        public ISensor[] Items
        {
            // Returns a snapshot array, so changing the array does not change the list.
            get { return _sensorList.ToArray(); }
        }

        public string[] Categories
        {
            get
            {
                // Distinct categories in first-seen order. For categories A, B, A the result is
                // [A, B]. A null category appears at most once.
                List<string> categories = new List<string>();
                foreach (ISensor sensor in _sensorList)
                {
                    if (categories.Contains(sensor.Category)) continue;
                    categories.Add(sensor.Category);
                }
                return categories.ToArray();
            }
        }

        #endregion
        #region Finder Interface

        public ISensor Find(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                // Matching is exact and case-sensitive on Name.
                return _sensorList.Find(delegate(ISensor isSensor)
                                            {
                                                return isSensor.Name == name;
                                            });
            }
            return null;
        }

        public ISensor Find(SignalType type)
        {
            if (type != null)
            {
                return _sensorList.Find(delegate(ISensor isSensor)
                                            {
                                                // Compares Description strings rather than
                                                // SignalType instances, so every held sensor needs a
                                                // non-null SignalType here.
                                                return type.Description == isSensor.SignalType.Description;
                                            });
            }
            return null;
        }
        public ISensor[] FindForType(string mainType)
        {
            if (mainType == null)
            {
                return new ISensor[0];
            }
            // A null mainType gives an empty array, not null. Matching is an exact string
            // comparison.
            return _sensorList.Where(s => s.SignalType.MainType == mainType).ToArray();
        }

        public ISensor[] FindForCategory(string category)
        {
            if (category == null)
            {
                return new ISensor[0];
            }
            return _sensorList.Where(s => s.Category == category).ToArray();
        }

        #endregion
        #region Save Load

        public void Save(IData localData, IData globalData)
        {
            // Every stored Sensor is deleted before writing, so the local store ends up holding
            // only what this call writes.
            localData.DeleteAll<Sensor>();
            List<Sensor> local = new List<Sensor>();
            foreach (var sensor in _sensorList)
            {
                if (sensor.IsGlobal) continue;
                // Only concrete Sensor instances are written. Other ISensor implementations are
                // left out of the store.
                if (sensor is Sensor)
                local.Add(sensor as Sensor);   
            }
            localData.Write(local);
        }

        public void Load(IData localData, IData globalData)
        {
            Sensor[] globalSensors;
            if (globalData != null)
            {
                // Global sensors are loaded only when a global store is given.
                globalSensors = globalData.All<Sensor>().ConvertTo<Sensor>();
                SetLabels(globalSensors, true);
                _sensorList.AddRange(globalSensors.ToArray());
            }

            Sensor[] localSensors = localData.All<Sensor>().ConvertTo<Sensor>();
            // Local sensors get IsGlobal set to false and a resource label only in admin mode.
            // Otherwise they keep the IsGlobal and Label values they were stored with.
            if (Constants.Settings.AdminMode)
            {
                SetLabels(localSensors, false);
            }
            _sensorList.AddRange(localSensors.ToArray());
        }

        private void SetLabels(IEnumerable<Sensor> sensors, bool isGlobal)
        {
            foreach(Sensor sensor in sensors)
            {
                sensor.IsGlobal = isGlobal;
                // The resource key is the name with spaces turned into underscores: "Chest Belt"
                // becomes "Chest_Belt". If the lookup finds no label, the existing Label is kept.
                var label = LabelStrings.ResourceManager().GetString(sensor.Name.Replace(' ', '_'));
                if (string.IsNullOrEmpty(label)) continue;
                sensor.Label = label;
            }
        }        
        #endregion

    }
}
