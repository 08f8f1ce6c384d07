/*
 * Drives a modal editor for one load location. The object handed in is kept, a shallow copy of it
 * is edited, and the copy is written back only when saving succeeds. Picker lists for location
 * type and baggage type are built from their enums. The baggage subtype list and, on arrival
 * flights, the ULD choice list come from the scanner service. Each picker setter writes its choice
 * straight into the copy and raises a change on it, and while the page is active, barcode scans
 * are parsed into fields of the copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Caliburn.Micro;
using Soltetia.BELVERIX.DataLayer;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class EditLoadLocationViewModel : ViewModelBase
    {
        /// <summary>
        /// Subtype choices shown in the picker; refilled by UpdateDependentPropertys, and the same
        /// readonly instance is kept so bindings to it stay attached.
        /// </summary>
        private readonly BindableCollection<string> _BaggageSubTypes = new BindableCollection<string>();
        private List<KeyValuePair<string, LocationTypeEnum>> _LocationTypes;
        private KeyValuePair<string, LocationTypeEnum> _SelectedType;
        private List<KeyValuePair<string, BaggageTypeEnum>> _BaggageTypes;
        private KeyValuePair<string, BaggageTypeEnum>? _SelectedBaggageType;
        private string _SelectedBaggageSubType;
        private bool _IsBaggageSubTypeEditable = true;
        /// <summary>
        /// The working copy that all edits go to; _OldParameter holds the object that was passed in
        /// and only receives the edits when saving succeeds.
        /// </summary>
        private BELVERIXLocationData _Parameter;
        private BELVERIXLocationData _OldParameter;
        /// <summary>
        /// Set from the active flight each time a parameter is assigned; decides whether the ULD
        /// choice list is rebuilt.
        /// </summary>
        private bool IsArrival;

        /// <summary>
        /// The entry picked from ULDNrCtrlItems; its setter compares entries by reference.
        /// </summary>
        private LocationAndBaggageType _SelectedULDNrCtrlItem;

        /// <summary>
        /// A new Command is created on every read of this property, and CanSave lets it run at any
        /// time.
        /// </summary>
        public ICommand SaveCommand => new Command(async () => await SaveAsync(), () => CanSave());

        /// <summary>
        /// Leaves without saving: only the copy in _Parameter was changed, so the object handed in
        /// keeps its old values.
        /// </summary>
        public ICommand CancelCommand => new Command(async () => await NavigationService.GoBackModalAsync(true));

        public List<KeyValuePair<string, LocationTypeEnum>> LocationTypes
        {
            get
            {
                // Built once on first read, with one pair per enum value and its name as the text,
                // then sorted by name with culture-aware string.Compare and cached for the life of
                // the view model.
                if (_LocationTypes == null)
                {
                    _LocationTypes = new List<KeyValuePair<string, LocationTypeEnum>>();
                    foreach (LocationTypeEnum f in Enum.GetValues(typeof(LocationTypeEnum)))
                    {
                        _LocationTypes.Add(new KeyValuePair<string, LocationTypeEnum>(f.ToString(), f));
                    }
                    _LocationTypes.Sort((a, b) => { return string.Compare(a.Key, b.Key); });
                }
                return _LocationTypes;
            }
        }

        public KeyValuePair<string, LocationTypeEnum> SelectedLocationType
        {
            get { return _SelectedType; }
            // Besides storing the pick, writes the enum value into the working copy and raises the
            // copy's own change event so views bound to the data object refresh too.
            set
            {
                _SelectedType = value;
                NotifyOfPropertyChange(nameof(SelectedLocationType));
                if (Parameter != null)
                {
                    Parameter.LocationType = _SelectedType.Value;
                    Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.LocationType));
                }
            }
        }

        public List<KeyValuePair<string, BaggageTypeEnum>> BaggageTypes
        {
            get
            {
                // Built and cached the same way as LocationTypes.
                if (_BaggageTypes == null)
                {
                    _BaggageTypes = new List<KeyValuePair<string, BaggageTypeEnum>>();
                    foreach (BaggageTypeEnum f in Enum.GetValues(typeof(BaggageTypeEnum)))
                    {
                        _BaggageTypes.Add(new KeyValuePair<string, BaggageTypeEnum>(f.ToString(), f));
                    }
                    _BaggageTypes.Sort((a, b) => { return string.Compare(a.Key, b.Key); });
                }
                return _BaggageTypes;
            }
        }

        /// <summary>
        /// Nullable so the picker can be left empty; clearing it stores BaggageTypeEnum.None in the
        /// working copy.
        /// </summary>
        public KeyValuePair<string, BaggageTypeEnum>? SelectedBaggageType
        {
            get { return _SelectedBaggageType; }
            set
            {
                _SelectedBaggageType = value;
                if (Parameter != null)
                {
                    if (value != null)
                        Parameter.BaggageType = value.Value.Value;
                    else
                        Parameter.BaggageType = BaggageTypeEnum.None;
                    Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.BaggageType));
                }

                NotifyOfPropertyChange(nameof(SelectedBaggageType));
            }
        }

        public BindableCollection<string> BaggageSubTypes => _BaggageSubTypes;

        public string SelectedBaggageSubType
        {
            get { return _SelectedBaggageSubType; }
            set
            {
                // Reacts only to a real change, and touches the copy only when its value differs,
                // so reselecting the current subtype raises no events; Parameter must be set
                // before this runs, as it is read here without a check.
                if (_SelectedBaggageSubType != value)
                {
                    _SelectedBaggageSubType = value;
                    NotifyOfPropertyChange(nameof(SelectedBaggageSubType));
                    if (Parameter.BaggageSubType != value)                    {
                        Parameter.BaggageSubType = value;
                        Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.BaggageSubType));
                    }
                }
            }
        }

        public bool IsBaggageSubTypeEditable
        {
            get { return _IsBaggageSubTypeEditable; }
            // Private, and set only by UpdateDependentPropertys from the flight's subtype data;
            // notifies only on a change.
            private set
            {
                if (value != _IsBaggageSubTypeEditable)
                {
                    _IsBaggageSubTypeEditable = value;
                    NotifyOfPropertyChange(() => IsBaggageSubTypeEditable);
                }
            }
        }

        private bool CanSave()
        {
            return true;
        }

        /// <summary>
        /// Upper-cases ULDNr (departures only), classes, destination and compartment, hands the
        /// copy to the scanner service, then copies it over the original and closes the dialog. Any
        /// exception, including one from ProcessLocationUpdate, is shown as an alert and the page
        /// stays open; because CopyTo follows the service call, a failed update leaves the original
        /// as it was. With no parameter nothing happens and the dialog stays open.
        /// </summary>
        private async Task SaveAsync()
        {
            try
            {
                if (Parameter != null)
                {
                    // ULD numbers are kept as typed on arrival flights; e.g. "akh123" becomes
                    // "AKH123" only on a departure.
                    if (Parameter.ULDNr != null && !BELVERIXScannerService.ActiveFlightData.IsArrival)
                        Parameter.ULDNr = Parameter.ULDNr.ToUpper();
                    if (Parameter.Classes != null)
                        Parameter.Classes = Parameter.Classes.ToUpper();
                    if (Parameter.Destination != null)
                        Parameter.Destination = Parameter.Destination.ToUpper();
                    if (Parameter.CompartmentNr != null)
                        Parameter.CompartmentNr = Parameter.CompartmentNr.ToUpper();
                    Parameter.RaisePropertyChangedEvent(string.Empty);
                    await BELVERIXScannerService.ProcessLocationUpdate(_Parameter);
                    if (_OldParameter != null)
                    {
                        // Copies the edited values into the object that was handed in, then raises
                        // a change on it so lists showing that object refresh.
                        Parameter.CopyTo(_OldParameter);
                        _OldParameter.RaisePropertyChangedEvent(string.Empty);
                    }

                    await NavigationService.GoBackModalAsync(true);
                }
            }
            catch (Exception e)
            {
                await NavigationService.DisplayAlert(AppResources.strErrorTitle, e.Message, AppResources.strOkButton);
            }
        }

        /// <summary>
        /// Assigning keeps the given object as the original, edits a shallow copy of it, then
        /// reloads every picker from that copy; the value must not be null, as ShallowCopy is
        /// called on it.
        /// </summary>
        public BELVERIXLocationData Parameter
        {
            get { return _Parameter; }
            protected set
            {
                _OldParameter = value;
                _Parameter = value.ShallowCopy();
                NotifyOfPropertyChange(nameof(Parameter));
                UpdateDependentPropertys();
            }
        }


        /// <summary>
        /// One entry of the arrival ULD picker: a location name and the baggage type parsed from
        /// its suffix.
        /// </summary>
        public class LocationAndBaggageType
        {
            public string Name { get; set; }
            public BaggageTypeEnum BaggageType { get; set; }
        }
        public List<LocationAndBaggageType> ULDNrCtrlItems { get; set; } = new List<LocationAndBaggageType>();
        public LocationAndBaggageType SelectedULDNrCtrlItem
        {
            get { return _SelectedULDNrCtrlItem;}
            set
            {
                // Picking an entry writes its name as the ULD number and selects the baggage type
                // pair whose enum value matches the entry's, while clearing sets an empty ULD
                // number and no baggage type; both fields of the copy then raise change events.
                if (value != _SelectedULDNrCtrlItem)
                {
                    _SelectedULDNrCtrlItem = value;
                    if (value != null)
                    {
                        Parameter.ULDNr = value.Name;
                        SelectedBaggageType = BaggageTypes.Find((t) => { return t.Value == value.BaggageType; });
                    }
                    else
                    {
                        Parameter.ULDNr = "";
                        SelectedBaggageType = null;
                    }
                    NotifyOfPropertyChange(nameof(SelectedULDNrCtrlItem));
                    Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.ULDNr));
                    Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.BaggageType));
                }
            }
        }

        /// <summary>
        /// Syncs every picker with the working copy after a parameter is assigned. Order matters
        /// here: location and baggage type are selected first. On arrival flights the ULD list is
        /// then rebuilt, and selecting the entry that matches the current ULD number overwrites
        /// that baggage type with the entry's own. Subtypes are handled last.
        /// </summary>
        private void UpdateDependentPropertys()
        {
            if (_Parameter != null)
            {
                IsArrival = BELVERIXScannerService.ActiveFlightData.IsArrival;
                // Selecting through the property also writes the same value back into the copy.
                foreach (var item in LocationTypes)
                {
                    if (item.Value == _Parameter.LocationType)
                    {
                        SelectedLocationType = item;
                        break;
                    }
                }
                foreach (var item in BaggageTypes)
                {
                    if (item.Value == _Parameter.BaggageType)
                    {
                        SelectedBaggageType = item;
                        break;
                    }
                }
                if (IsArrival)
                {
                    ULDNrCtrlItems.Clear();
                    // Comma-separated entries in the form name or name/letter; e.g. "A1/T,B2"
                    // yields A1 with a parsed type and B2 with BaggageTypeEnum.None.
                    var locations = BELVERIXScannerService.ArrivalUnloadLocations.Split(',');
                    foreach (var item in locations)
                    {
                        var strs = item.Split('/');
                        BaggageTypeEnum bagTyp = BaggageTypeEnum.None;
                        // The suffix's position in "MTSX" plus one is cast to the enum: "T" sits
                        // at index 1 and gives value 2, while text not found gives -1 and so value
                        // 0.
                        if (strs.Length > 1) bagTyp = (BaggageTypeEnum)((short)"MTSX".IndexOf(strs[1].ToUpper()) + 1);
                        ULDNrCtrlItems.Add( new LocationAndBaggageType() { Name = strs[0], BaggageType = bagTyp});
                        // Selecting the matching entry sets ULDNr to the same text and replaces
                        // the baggage type chosen above with the entry's type.
                        if (Parameter.ULDNr == strs[0])
                        {
                            SelectedULDNrCtrlItem = ULDNrCtrlItems[ULDNrCtrlItems.Count - 1];
                        }
                    }
                }
                // When the flight has no subtype data, the list keeps whatever an earlier
                // parameter left in it.
                if (BELVERIXScannerService.ActiveFlightData.BaggageSubTypesData != null)
                {
                    _BaggageSubTypes.Clear();
                    // The leading empty entry lets the user choose no subtype.
                    _BaggageSubTypes.Add("");
                    foreach (var item in BELVERIXScannerService.ActiveFlightData.BaggageSubTypesData)
                    {
                        // Each record holds a comma list; empty pieces are dropped and the rest
                        // trimmed, so "A, B,,C" adds "A", "B" and "C".
                        foreach (var item2 in item.Types.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            _BaggageSubTypes.Add(item2.Trim());
                        }

                        // Each record overwrites the flag, so the last record decides.
                        IsBaggageSubTypeEditable = item.IsEditable;
                    }

                    // With only the empty entry there is nothing to choose from, so free entry is
                    // allowed whatever the records say.
                    if (_BaggageSubTypes.Count <= 1)
                        IsBaggageSubTypeEditable = true;

                }
                // Selects the copy's current subtype when the list contains it.
                bool found = false;
                foreach (var item in BaggageSubTypes)
                {
                    if (item == _Parameter.BaggageSubType)
                    {
                        SelectedBaggageSubType = item;
                        found = true;
                        break;
                    }
                }

                // A stored subtype missing from the list is appended and selected so it is kept,
                // even when the list is otherwise fixed.
                if (!found && !string.IsNullOrEmpty(_Parameter.BaggageSubType))
                {
                    BaggageSubTypes.Add(_Parameter.BaggageSubType);
                    SelectedBaggageSubType = BaggageSubTypes[BaggageSubTypes.Count-1];
                }
            }

        }

        public EditLoadLocationViewModel(IModalNavigationService navigationService, ITBRSScannerService scannerService) :
            base(navigationService, scannerService)
        {
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            // Scan text without '/' becomes the ULD number as a whole. Otherwise the pieces are
            // positional fields 0 to 9 (type, ULD, compartment, max count, max weight, baggage
            // type, subtype, classes, destination, comment). Empty pieces leave a field unchanged
            // and pieces past the tenth are ignored; e.g. "/A12//5" sets ULD A12 and max count 5
            // and keeps type and compartment.
            MessagingCenter.Subscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString(),
                (sender, arg) =>
                {
                    var parts = arg.Split('/');
                    if (parts.Length == 1)
                    {
                        // no delimiter -> assume that its a uld=scannumber for simulation
                        Parameter.ULDNr = parts[0];
                        Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.ULDNr));
                    }
                    else
                    {
                        for (int i = 0; i < parts.Length; i++)
                        {
                            switch (i)
                            {
                                case 0: // type
                                {
                                    LocationTypeEnum t;
                                    // Enum.TryParse matches by enum name, case-sensitively; text
                                    // that parses to a value with no picker entry changes nothing.
                                    if (parts[i].Length > 0 && Enum.TryParse(parts[i].Trim(), out t))
                                    {
                                        foreach (var item in LocationTypes)
                                        {
                                            if (item.Value == t)
                                            {
                                                SelectedLocationType = item;
                                                break;
                                            }
                                        }
                                    }
                                }
                                    break;
                                case 1: // ULDNr
                                    if (parts[i].Length > 0)
                                    {
                                        Parameter.ULDNr = parts[i].Trim();
                                        Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.ULDNr));
                                    }
                                    break;
                                case 2: // Comp
                                    if (parts[i].Length > 0)
                                    {
                                        Parameter.CompartmentNr = parts[i].Trim();
                                        Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.CompartmentNr));
                                    }
                                    break;
                                case 3: // max count
                                    if (parts[i].Length > 0)
                                    {
                                        // A piece that is not a valid short, e.g. "abc" or
                                        // "40000", stores null and so clears the old limit.
                                        Parameter.MaxCount = TryParseNullableShort(parts[i].Trim());
                                        Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.MaxCount));
                                    }
                                    break;
                                case 4: // max weight
                                    if (parts[i].Length > 0)
                                    {
                                        Parameter.MaxWeight = TryParseNullableShort(parts[i].Trim());
                                        Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.MaxWeight));
                                    }
                                    break;
                                // Baggage type by enum name, matched against the picker entries as
                                // for the location type.
                                case 5:
                                {
                                    BaggageTypeEnum t;
                                    if (parts[i].Length > 0 && Enum.TryParse(parts[i].Trim(), out t))
                                    {
                                        foreach (var item in BaggageTypes)
                                        {
                                            if (item.Value == t)
                                            {
                                                SelectedBaggageType = item;
                                                break;
                                            }
                                        }
                                    }
                                }
                                    break;
                                case 6: // Subtypes
                                    if (parts[i].Length > 0)
                                    {
                                        parts[i] = parts[i].Trim();
                                        // When the subtype list is fixed, only a subtype already
                                        // in it is accepted; otherwise any text is taken and
                                        // reaches the copy through the property.
                                        if (!this.IsBaggageSubTypeEditable &&!this.BaggageSubTypes.Contains(parts[i]))
                                            break;
                                        SelectedBaggageSubType = parts[i];
                                    }
                                    break;
                                case 7: // classes
                                    if (parts[i].Length > 0)
                                    {
                                        Parameter.Classes = parts[i].Trim();
                                        Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.Classes));
                                    }
                                    break;
                                case 8: // destination
                                    if (parts[i].Length > 0)
                                    {
                                        Parameter.Destination = parts[i].Trim();
                                        Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.Destination));
                                    }
                                    break;
                                case 9: // comment
                                    if (parts[i].Length > 0)
                                    {
                                        Parameter.Comment = parts[i].Trim();
                                        Parameter.RaisePropertyChangedEvent(nameof(BELVERIXLocationData.Comment));
                                    }
                                    break;
                            }

                        }
                    }

                });


        }

        /// <summary>
        /// Returns the parsed value, or null for text that is not a whole number within the short
        /// range.
        /// </summary>
        private short? TryParseNullableShort(string v)
        {
            short r;
            if (short.TryParse(v, out r))
                return r;
            return null;
        }


        /// <summary>
        /// Removes the scan subscription made in OnActivate, so scans stop editing this copy once
        /// the page is left.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this,
                IBarcodeDatasourceMessages.ScanData.ToString());
            base.OnDeactivate(close);
        }
    }
}
