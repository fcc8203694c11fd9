/*
 * Backs a marker-type selection dialog. A MarkerSelectionContent, built from the event manager and
 * the initial filter definitions, holds the selection state. Types exposes its items and hooks
 * each item's PropertyChanged on first read. Checking or unchecking an item updates the container
 * and asks OK to re-evaluate. OK raises Applied with the container's filter definitions and then
 * RequestClose; Cancel raises only RequestClose. Search narrows the types by case-insensitive
 * pattern terms matched against each item and its children.
 */
using Lorvitor.ComponentModel;
using Lorvitor.ParameterLibrary.Models;
using Lorvitor.SystemUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using TypeItem = BraneRix.ParameterLibrary.Models.TypeItem;
using RelayCommand = BraneRix.ComponentModel.ViewModels.RelayCommand;

namespace Lorvitor.ApplicationModel.ViewModels
{
    public class MarkerSelection : INotifyPropertyChanged
    {
        private readonly MarkerSelectionContent _container;

        private RelayCommand _okCmd;
        private RelayCommand _cancelCmd;
        private IEnumerable<TypeItem> _types;

        /// <summary>
        /// When true, OK stays enabled even if the container reports no modification.
        /// </summary>
        private readonly bool _overrideOkCanExecute;

        public event EventHandler<EventArgs<string[]>> Applied;
        public event EventHandler RequestClose;
        public event PropertyChangedEventHandler PropertyChanged;

        public MarkerSelection(IEventManager eventManager, IEnumerable<string> filters, bool overrideOkCanExecute=false)
        {
            _container = new MarkerSelectionContent(eventManager, filters);
            _overrideOkCanExecute = overrideOkCanExecute;
        }

        public string[] FilterDefinitions()
        {
            return _container.AsFilterDefs();
        }

        /// <summary>
        /// Created once and kept, so RaiseItemCheckStateChanged can requery the same instance.
        /// Before the first read _okCmd is null and no requery happens.
        /// </summary>
        public RelayCommand OK
        {
            get
            {
                if (_okCmd == null)
                {
                    _okCmd = new RelayCommand(
                        () =>
                        {
                            // Applied fires before RequestClose, so listeners get the definitions
                            // before closing is requested.
                            RaiseApplied();
                            RaiseRequestClose();
                        },
                        () =>
                        {
                            return _container.IsModified() || _overrideOkCanExecute;
                        }
                    );
                }

                return _okCmd;
            }
        }

        public RelayCommand Cancel
        {
            get
            {
                if (_cancelCmd == null)
                {
                    _cancelCmd = new RelayCommand(
                        RaiseRequestClose,
                        () =>
                        {
                            return true;
                        }
                    );
                }

                return _cancelCmd;
            }
        }

        private void RaiseApplied()
        {
            // The definitions are computed from the container at the moment OK is executed.
            if (Applied != null)
                Applied(this, new EventArgs<string[]>(FilterDefinitions()));
        }

        private void RaiseRequestClose()
        {
            if (RequestClose != null)
                RequestClose(this, new EventArgs());
        }

        /// <summary>
        /// Cached after the first read, so each item's handler is attached only once. The same
        /// sequence is returned on every later read.
        /// </summary>
        public IEnumerable<TypeItem> Types
        {
            get
            {
                if (_types != null)
                    return _types;

                _types = _container.Types;
                foreach (TypeItem t in _types)
                {
                    t.PropertyChanged += RaiseItemCheckStateChanged;
                }
                return _types;
            }
        }

        /// <summary>
        /// Only IsChecked changes update the container and requery OK. Every change is forwarded on
        /// PropertyChanged with the item, not this object, as sender.
        /// </summary>
        private void RaiseItemCheckStateChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsChecked")
            {
                _container.UpdateSelection((TypeItem)sender);
                if (_okCmd != null)
                    _okCmd.RaiseRequerySuggested();
            }

            if (PropertyChanged != null)
                PropertyChanged(sender, e);
        }

        public TypeItem[] Search(params string[] searchTerms)
        {
            // No terms, or a single empty term, returns every type unfiltered.
            if (searchTerms.Length == 0 || (searchTerms.Length == 1 && searchTerms[0] == string.Empty))
                return Types.ToArray();

            var returnVal = new List<TypeItem>();
            // Each term is a case-insensitive regex matched anywhere in the text. For example,
            // "lead" matches "ECG Lead II". A term that is not a valid pattern is matched literally.
            var expressions = searchTerms.Select(TermExpression).ToArray();

            // Types with an empty name are skipped. A type is added once if it, or any of its
            // children, matches, and the break stops at the first matching child.
            foreach (var type in Types.Where(t => t.Name != string.Empty))
            {
                if (expressions.Any(r => r.IsMatch(type.ToString()) || r.IsMatch(type.Label)))
                    returnVal.Add(type);
                else
                    foreach (var childItem in type.Children)
                    {
                        if (expressions.Any(r => r.IsMatch(childItem.ToString()) || r.IsMatch(childItem.Label)))
                        {
                            returnVal.Add(type);
                            break;
                        }
                    }
            }

            return returnVal.ToArray();
        }

        /// <summary>
        /// Wraps the term as .*term.*. A malformed pattern such as "[a" makes the Regex constructor
        /// throw ArgumentException, and the term is then escaped to "\[a" and compiled again.
        /// </summary>
        private static Regex TermExpression(string term)
        {
            try
            {
                return new Regex(string.Format(".*{0}.*", term), RegexOptions.IgnoreCase);
            }
            catch (ArgumentException)
            {
                return new Regex(string.Format(".*{0}.*", Regex.Escape(term)), RegexOptions.IgnoreCase);
            }
        }
    }
}
