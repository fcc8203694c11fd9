/*
 * Applies localized resource values to an object's public properties by matching resource keys of
 * the form objectName.Property. It gathers the resources for a culture by walking from that
 * culture up through its parents and merges them into one sorted list, so values from nearer
 * cultures override farther ones. The merged list is cached per culture. A property is set only
 * when it is writable and the value is null or fits the property type. GetObject ignores the
 * current culture and reads the English resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Lorvitor.ComponentModel
{
  /// <summary>
  /// Class imported from the standard ComponentResourceManager class and repaired to work with read-only properties.
  /// </summary>
  public class ComponentResourceManagerEx : ResourceManager
  {
    /// <summary>
    /// This is shared by all instances, and GetObject always looks values up in this culture.
    /// </summary>
    private static CultureInfo _enCulture = new CultureInfo("en");
    /// <summary>
    /// Maps each CultureInfo to its merged SortedList of resources; it is created on the first
    /// ApplyResources call.
    /// </summary>
    private Hashtable _resourceSets;
    private CultureInfo _neutralResourcesCulture;

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentResourceManagerEx"/> class.
    /// </summary>
    public ComponentResourceManagerEx()
      : base()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentResourceManagerEx"/> class.
    /// </summary>
    /// <param name="t">The t.</param>
    public ComponentResourceManagerEx(Type t)
      : base(t)
    {
    }

    private CultureInfo NeutralResourcesCulture
    {
      get
      {
        // Computed once on first use. It stays null when there is no MainAssembly, as with the
        // parameterless constructor, so FillResources then stops climbing only at the invariant
        // culture.
        if ((this._neutralResourcesCulture == null) && (this.MainAssembly != null))
        {
          this._neutralResourcesCulture = GetNeutralResourcesLanguage(this.MainAssembly);
        }
        return this._neutralResourcesCulture;
      }
    }

    /// <summary>
    /// Applies the resources.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="objectName">Name of the object.</param>
    public void ApplyResources(object value, string objectName)
    {
      this.ApplyResources(value, objectName, null);
    }

    /// <summary>
    /// Applies the resources.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="objectName">Name of the object.</param>
    /// <param name="culture">The culture.</param>
    /// <exception cref="System.ArgumentNullException"></exception>
    public virtual void ApplyResources(object value, string objectName, CultureInfo culture)
    {
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }
      if (objectName == null)
      {
        throw new ArgumentNullException("objectName");
      }
      if (culture == null)
      {
        culture = CultureInfo.CurrentUICulture;
      }
      SortedList<string, object> resources;
      if (this._resourceSets == null)
      {
        this._resourceSets = new Hashtable();
        ResourceSet dummy;
        resources = this.FillResources(culture, out dummy);
        this._resourceSets[culture] = resources;
      }
      else
      {
        resources = (SortedList<string, object>)this._resourceSets[culture];
        // A cached list is rebuilt when it is missing for this culture or its comparer no longer
        // matches IgnoreCase, because the comparer decides whether keys match regardless of case.
        if ((resources == null) || (resources.Comparer.Equals(StringComparer.OrdinalIgnoreCase) != this.IgnoreCase))
        {
          ResourceSet dummy;
          resources = this.FillResources(culture, out dummy);
          this._resourceSets[culture] = resources;
        }
      }
      BindingFlags flags = BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public;
      if (this.IgnoreCase)
      {
        flags |= BindingFlags.IgnoreCase;
      }
      // In design mode properties are set through TypeDescriptor rather than reflection, so that
      // the component's property descriptors are used.
      bool designMode = false;
      if (value is IComponent)
      {
        ISite site = ((IComponent)value).Site;
        if ((site != null) && site.DesignMode)
        {
          designMode = true;
        }
      }
      foreach (KeyValuePair<string, object> pair2 in resources)
      {
        string str = pair2.Key;
        if (str == null)
        {
          continue;
        }
        if (this.IgnoreCase)
        {
          // Keeps only keys that start with objectName, for example "button1.Text" when objectName
          // is "button1".
          if (string.Compare(str, 0, objectName, 0, objectName.Length, StringComparison.OrdinalIgnoreCase) != 0)
          {
            continue;
          }
        }
        else
        {
          if (string.CompareOrdinal(str, 0, objectName, 0, objectName.Length) != 0)
          {
            continue;
          }
        }
        int index = objectName.Length;
        // The character right after the prefix must be a dot, so "button10.Text" is skipped for
        // "button1": its index 7 holds '0'. Likewise "button1" alone is skipped.
        if ((str.Length <= index) || (str[index] != '.'))
        {
          continue;
        }
        string propertyName = str.Substring(index + 1);
        if (!designMode)
        {
          PropertyInfo info = null;
          try
          {
            info = value.GetType().GetProperty(propertyName, flags);
          }
          catch (AmbiguousMatchException)
          {
            // Several properties share this name, so the search goes up from the runtime type and
            // takes the most derived declaration.
            Type type = value.GetType();
            do
            {
              info = type.GetProperty(propertyName, (flags | BindingFlags.DeclaredOnly));
              type = type.BaseType;
            }
            while ((info == null) && (type != null) && (type != typeof(object)));
          }
          if ((info != null) && info.CanWrite)
          {
            // A value of the wrong type is skipped silently instead of making SetValue throw.
            if ((pair2.Value == null) || info.PropertyType.IsInstanceOfType(pair2.Value))
            {
              info.SetValue(value, pair2.Value, null);
            }

          }
        }
        else
        {
          PropertyDescriptor descriptor = TypeDescriptor.GetProperties(value).Find(propertyName, this.IgnoreCase);
          if ((((descriptor != null) && !descriptor.IsReadOnly) && ((pair2.Value == null) || descriptor.PropertyType.IsInstanceOfType(pair2.Value))))
          {
            descriptor.SetValue(value, pair2.Value);
          }
        }
      }
    }

    private SortedList<string, object> FillResources(CultureInfo culture, out ResourceSet resourceSet)
    {
      SortedList<string, object> sorted;
      ResourceSet parentSet = null;
      // Recurses to the parent culture first, so for "de-AT" the list is filled from invariant,
      // then "de", then "de-AT", and later entries overwrite earlier ones. The invariant or
      // neutral culture ends the recursion and creates the empty list with a comparer matching
      // IgnoreCase.
      if (!culture.Equals(CultureInfo.InvariantCulture) && !culture.Equals(this.NeutralResourcesCulture))
      {
        sorted = this.FillResources(culture.Parent, out parentSet);
      }
      else if (this.IgnoreCase)
      {
        sorted = new SortedList<string, object>(StringComparer.OrdinalIgnoreCase);
      }
      else
      {
        sorted = new SortedList<string, object>(StringComparer.Ordinal);
      }
      resourceSet = this.GetResourceSet(culture, true, true);
      // With tryParents set, a culture that has no resources of its own gets its parent's set
      // back, and that set is not added a second time.
      if ((resourceSet != null) && (resourceSet != parentSet))
      {
        foreach (DictionaryEntry entry in resourceSet)
        {
          entry.Key.ToString();
          sorted[(string)entry.Key] = entry.Value;
        }
      }
      return sorted;
    }

    /// <summary>
    /// Returns the value of the string for the specified culture.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public override object GetObject(string name)
    {
      // This always uses English, whatever the current UI culture is.
      return base.GetObject(name, _enCulture);
    }
  }
}
