/*
 * Lets the user edit one load location on a working copy, and writes the edits back to the object
 * it was given only when the save succeeds. Init hands in the location. The Parameter setter keeps
 * the original and a copy, then UpdateDependentPropertys fills the pick lists from the scanner
 * service and selects the entries that match the copy. Each Selected setter writes its choice
 * straight into the copy and raises change events on this view model and on the copy. While the
 * page is active, barcode scans arrive through MessagingCenter and fill copy fields by their
 * position in a slash-separated string. Saving sends the copy to the scanner service, copies it
 * onto the original and closes the page; cancelling closes the page without copying.
 */
using System.Windows.Input;
using Soltetia.BELVERIX.MessageHandler;
using Soltetia.BELVERIX.DataLayer;
using System;
using Soltetia.BELVERIX.DorreRo;
using MvvmHelpers.Commands;
using Soltetia.BELVERIX.DorreRo.Services;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Soltetia.BELVERIX.DorreRo.ViewModels
{
    public class EditLoadLocationViewModel : ViewModelBase
    {
        /// <summary>
        /// Name and value pairs for every LocationTypeEnum value, built on first read by
        /// LocationTypes.
        /// </summary>
        List<KeyValuePair<string, LocationTypeEnum>> _LocationTypes;
        /// <summary>
        /// A non-nullable pair; until it is set it holds the default pair, whose key is null.
        /// </summary>
        KeyValuePair<string, LocationTypeEnum> _SelectedType;
        string _SelectedTrackingPoint;

        List<KeyValuePair<string, BaggageTypeEnum>> _BaggageTypes;
        /// <summary>
        /// Nullable so that "no baggage type" can be chosen; the setter writes a null choice into
        /// the copy as BaggageTypeEnum.None.
        /// </summary>
        KeyValuePair<string, BaggageTypeEnum>? _SelectedBaggageType;

        string _SelectedBaggageSubType;
        /// <summary>
        /// One entry of the arrival ULD pick list: a location name, and the baggage type taken from
        /// the letter after its slash in ArrivalUnloadLocations.
        /// </summary>
        public class LocationAndBaggageType
        {
            public string Name { get; set; }
            public BaggageTypeEnum BaggageType { get; set; }
        }

        /// <summary>
        /// These get-only collections are cleared and refilled in place by
        /// UpdateDependentPropertys, so the view's bindings keep the same instance. Each one starts
        /// with an empty string as a blank choice.
        /// </summary>
        public ObservableCollection<string> TrackingPoints { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> BaggageSubTypes { get; }= new ObservableCollection<string>();
        /// <summary>
        /// Refilled only for arrival flights; for any other flight it keeps whatever it already
        /// held.
        /// </summary>
        public List<LocationAndBaggageType> ULDNrCtrlItems { get; set; } = new List<LocationAndBaggageType>();

        /// <summary>
        /// _Parameter is the working copy that every setter and scan edits; _OldParameter is the
        /// object passed to Init and is written only by SaveAsync.
        /// </summary>
        BELVERIXLocationData _Parameter;
        BELVERIXLocationData _OldParameter;
        bool _IsBaggageSubTypeEditable = true;
        /// <summary>
        /// Read from the active flight each time the parameter is set; it decides whether the ULD
        /// pick list is rebuilt.
        /// </summary>
        bool IsArrival = false;

        /// <summary>
        /// Command to be executed when the save button is clicked
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                // A new command is created on every read.
                return new AsyncCommand(
                    async () => await SaveAsync(),
                    (o) => CanSave(),
                    (ex) => HandleError(ex));
            }
        }

        /// <summary>
        /// Command to be executed when the cancel button is clicked
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                // Closes the page without calling CopyTo, so the original location keeps its
                // values and the edits made to the copy are dropped.
                return new AsyncCommand(
                    async () => await CoreMethods.PopPageModel(false, true),
                    (obj) => true,
                    (ex) => HandleError(ex));
            }
        }

        public List<KeyValuePair<string, LocationTypeEnum>> LocationTypes
        {
            get
            {
                // Built once on first read from all enum values and sorted by name with
                // string.Compare, so the list follows the names and not the numeric enum values.
                if (_LocationTypes == null)
                {

                    _LocationTypes = new List<KeyValuePair<string, LocationTypeEnum>>();
                    foreach (LocationTypeEnum loc in Enum.GetValues(typeof(LocationTypeEnum)))
                    {
                        _LocationTypes.Add(new KeyValuePair<string, LocationTypeEnum>(loc.ToString(), loc));
                    }
                    _LocationTypes.Sort((a, b) => string.Compare(a.Key, b.Key));
                }
                return _LocationTypes;
            }
        }

        public KeyValuePair<string, LocationTypeEnum> SelectedLocationType
        {
            get
            {
                return _SelectedType;
            }
            set
            {
                // The selection is stored even when Parameter is null; the copy is updated only
                // once it exists.
                _SelectedType = value;
                RaisePropertyChanged("SelectedLocationType");
                if (Parameter != null)
                {
                    Parameter.LocationType = _SelectedType.Value;
                    Parameter.RaisePropertyChangedEvent("LocationType");
                }
            }
        }

        public string SelectedTrackingPoint
        {
            get
            {
                return _SelectedTrackingPoint;
            }
            set
            {
                _SelectedTrackingPoint = value;
                RaisePropertyChanged("SelectedTrackingPoint");
                if (Parameter != null)
                {
                    Parameter.TrackingPoint = _SelectedTrackingPoint;
                    Parameter.RaisePropertyChangedEvent("TrackingPoint");
                }
            }
        }


        public List<KeyValuePair<string, BaggageTypeEnum>> BaggageTypes
        {
            get
            {
                // Built once, in the same way as LocationTypes. The setters and the scan handler
                // use it to look up pairs by enum value.
                if (_BaggageTypes == null)
                {
                    _BaggageTypes = new List<KeyValuePair<string, BaggageTypeEnum>>();
                    foreach (BaggageTypeEnum loc in Enum.GetValues(typeof(BaggageTypeEnum)))
                    {
                        _BaggageTypes.Add(new KeyValuePair<string, BaggageTypeEnum>(loc.ToString(), loc));
                    }
                    _BaggageTypes.Sort((a, b) => string.Compare(a.Key, b.Key));
                }
                return _BaggageTypes;
            }
        }

        public KeyValuePair<string, BaggageTypeEnum>? SelectedBaggageType
        {
            get
            {
                return _SelectedBaggageType;
            }
            set
            {
                // A null value writes BaggageTypeEnum.None into the copy. The copy's event is
                // raised before this view model's own event.
                _SelectedBaggageType = value;
                if (Parameter != null)
                {
                    if (value.HasValue)
                        Parameter.BaggageType = value.Value.Value;
                    else
                        Parameter.BaggageType = BaggageTypeEnum.None;
                    Parameter.RaisePropertyChangedEvent("BaggageType");
                }
                RaisePropertyChanged("SelectedBaggageType");
            }

        }

        public string SelectedBaggageSubType
        {
            get { return _SelectedBaggageSubType; }
            set { 
                // Nothing happens when the value is unchanged, and the copy is written only when
                // it differs. Selecting the same sub-type again from UpdateDependentPropertys
                // therefore raises no events.
                if (_SelectedBaggageSubType != value)
                {
                    _SelectedBaggageSubType = value;
                    RaisePropertyChanged("SelectedBaggageSubType");
                    if (Parameter.BaggageSubType != value)
                    {
                        Parameter.BaggageSubType = value;
                        Parameter.RaisePropertyChangedEvent("BaggageSubType");
                    }                   
                }
            }
        }

        public bool IsBaggageSubTypeEditable
        {
            get { return _IsBaggageSubTypeEditable; }
            private set
            {
                // Defaults to true and is set from the active flight's sub-type data in
                // UpdateDependentPropertys. The scan handler reads it to decide whether to accept
                // a sub-type that is not in the list.
                if (value != _IsBaggageSubTypeEditable)
                {
                    _IsBaggageSubTypeEditable = value;
                    RaisePropertyChanged(nameof(IsBaggageSubTypeEditable));
                }
            }
        }


        /// <summary>
        /// Determine if the save button should be enabled
        /// </summary>
        /// <returns>true if the data can be saved</returns>
        private bool CanSave()
        {
            // Returns true in every case, so the save button stays enabled. A save with no
            // Parameter does nothing in SaveAsync.
            return true;
        }

        /// <summary>
        /// Call the service to save the load location
        /// </summary>
        private async Task SaveAsync()
        {
            try
            {
                // With no Parameter, nothing is sent and the page stays open.
                if (Parameter != null)
                {
                    // The copy is sent first. If the service throws, CopyTo is skipped, so the
                    // original keeps its old values and the page stays open with the edits.
                    await BELVERIXScannerService.ProcessLocationUpdate(_Parameter);
                    if (_OldParameter != null)
                    {
                        Parameter.CopyTo(_OldParameter);
                        // By INotifyPropertyChanged convention, an empty property name signals
                        // that any property of the original may have changed, so views bound to it
                        // refresh every field.
                        _OldParameter.RaisePropertyChangedEvent("");
                    }
                    await CoreMethods.PopPageModel(false, true);
                }
            }
            catch (Services.AuthenticationException)
            {
                // An authentication failure shows no alert; the MustLogin message is sent with the
                // service as sender, for whoever subscribes to it.
                MessagingCenter.Send(BELVERIXScannerService, ITBRSScannerServiceMessages.MustLogin.ToString());
            }
            catch (Exception ex)
            {
                await CoreMethods.DisplayAlert(AppResources.strErrorTitle, ex.Message, AppResources.strOkButton);
            }
        }


        /// <summary>
        /// The load location that was passed to the view model to be edited.
        /// </summary>
        public BELVERIXLocationData Parameter
        {
            get
            {
                return _Parameter;
            }
            protected set
            {
                // A null initData reaches here when Init gets something that is not a
                // BELVERIXLocationData, and leaves the page with no location.
                _OldParameter = value;
                _Parameter = value?.ShallowCopy();

                RaisePropertyChanged("Parameter");
                // Runs after the copy is stored, because it reads and writes _Parameter.
                UpdateDependentPropertys();
            }
        }

        public LocationAndBaggageType SelectedULDNrCtrlItem
        {
            get
            {
                return _SelectedULDNrCtrlItem;
            }
            set
            {
                // Compared by reference, so selecting the same item again does nothing.
                if (value != _SelectedULDNrCtrlItem)
                {
                    _SelectedULDNrCtrlItem = value;
                    if (value != null)
                    {
                        // Picking an item writes its name as the ULD number and selects its
                        // baggage type, which replaces any baggage type chosen before. List.Find
                        // returns the default pair when no entry has that value.
                        Parameter.ULDNr = value.Name;
                        SelectedBaggageType = BaggageTypes.Find((t) => t.Value == value.BaggageType);
                    }
                    else
                    {
                        // Clearing the choice empties the ULD number and, because
                        // SelectedBaggageType is set to null, sets the copy's baggage type to
                        // None.
                        Parameter.ULDNr = "";
                        SelectedBaggageType = null;
                    }
                    RaisePropertyChanged("SelectedULDNrCtrlItem");
                    Parameter.RaisePropertyChangedEvent("ULDNr");
                    Parameter.RaisePropertyChangedEvent("BaggageType");
                }
            }
        }
        LocationAndBaggageType _SelectedULDNrCtrlItem;

        /// <summary>
        /// Update the objects that are dependent on the 
        /// Parameter property.  
        /// 
        /// Here we need to set initial data based on the
        /// Parameter.
        /// </summary>
        private void UpdateDependentPropertys()
        {
            if (_Parameter != null)
            {
                // The arrival flag is read again from the active flight on every parameter change.
                IsArrival = BELVERIXScannerService.ActiveFlightData.IsArrival;

                // If no type matches, the previous selection stays and the copy's LocationType is
                // left as it came.
                foreach (var item in LocationTypes)
                {
                    if (item.Value == _Parameter.LocationType)
                    {
                        SelectedLocationType = item;
                        break;
                    }
                }

                // Kept aside because setting SelectedTrackingPoint to null below also writes null
                // into the copy's TrackingPoint.
                string trackingPoint = _Parameter.TrackingPoint;

                SelectedTrackingPoint = null;
                TrackingPoints.Clear();
                TrackingPoints.Add("");

                foreach (var item in BELVERIXScannerService.TrackingPoints)
                {
                    TrackingPoints.Add(item.TrackingLocation);
                }

                // The empty entry at index 0 matches a tracking point of "", so an empty value
                // selects the blank choice; a null value matches nothing and leaves no selection.
                foreach (var item in TrackingPoints)
                {
                    if (item == trackingPoint)
                    {
                        SelectedTrackingPoint = item;
                        break;
                    }
                }

                // A stored point that the service does not offer is appended and selected, so the
                // existing value is kept. Example: the service offers A and B and the copy holds
                // C, giving the list "", A, B, C with C selected.
                if (SelectedTrackingPoint == null && !string.IsNullOrEmpty(trackingPoint))
                {
                    TrackingPoints.Add(trackingPoint);
                    SelectedTrackingPoint = trackingPoint;
                }
                // Writes the captured value back, so the copy ends with the tracking point it came
                // in with, null included.
                _Parameter.TrackingPoint = trackingPoint;

               

                // Matched before the ULD list, so for arrival flights a matching ULD entry below
                // can replace this baggage type.
                foreach (var item in BaggageTypes)
                {
                    if (item.Value == _Parameter.BaggageType )
                    {
                        SelectedBaggageType = item;
                        break;
                    }
                }

                if(IsArrival)
                {
                    ULDNrCtrlItems.Clear();
                    // ArrivalUnloadLocations is read as comma-separated entries, each a name with
                    // an optional slash and letter, and each becomes one pick list item. For
                    // example, "U1/S,U2" gives U1 with the mapped type and U2 with None.
                    foreach (var item in BELVERIXScannerService.ArrivalUnloadLocations.Split(new char[] { ',' }))
                    {
                        var locAndType = item.Split(new char[] { '/' });
                        BaggageTypeEnum bt = BaggageTypeEnum.None;
                        if(locAndType.Length > 1 && locAndType[1].Length > 0)
                        {
                            // Maps the letter after the slash to an enum value by its index in the
                            // letter string plus one, so an unknown letter gives index -1 and ends
                            // up as 0; an empty one is skipped and stays None. For example "B/S"
                            // gives index 2 and so enum value 3.
                            bt = (BaggageTypeEnum)("MTSX".IndexOf(locAndType[1].ToUpper()) + 1);
                        }
                        ULDNrCtrlItems.Add(new LocationAndBaggageType() { Name = locAndType[0], BaggageType = bt });
                        // Every entry whose name equals the copy's ULD number is selected in turn,
                        // so with duplicate names the last one wins and its baggage type is
                        // applied.
                        if (Parameter.ULDNr == locAndType[0])
                            SelectedULDNrCtrlItem = ULDNrCtrlItems[ULDNrCtrlItems.Count - 1];
                    }
                }

                // When the active flight has no sub-type data, the previous sub-type list and
                // editable flag are kept.
                if(BELVERIXScannerService.ActiveFlightData.BaggageSubTypesData != null)
                {
                    BaggageSubTypes.Clear();
                    BaggageSubTypes.Add("");
                    foreach (var baggageSubTypeData in BELVERIXScannerService.ActiveFlightData.BaggageSubTypesData)
                    {
                        foreach (var item in baggageSubTypeData.Types.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            BaggageSubTypes.Add(item.Trim());
                        }
                        // Overwritten for each data entry, so the last entry's IsEditable decides
                        // whether free entry is allowed.
                        IsBaggageSubTypeEditable = baggageSubTypeData.IsEditable;
                    }

                    // When only the blank entry is present there is nothing to pick from, so free
                    // entry is turned on.
                    if(BaggageSubTypes.Count <= 1)
                    {
                        IsBaggageSubTypeEditable = true;
                    }
                }

                // Selecting through SelectedBaggageSubType writes the match into the copy only if
                // it differs from what the copy holds.
                var found = false;
                foreach (var item in BaggageSubTypes)
                {
                    if (item == _Parameter.BaggageSubType)
                    {
                        SelectedBaggageSubType = item;
                        found = true;
                        break;
                    }
                }

                // A stored sub-type that is missing from the list is appended and selected, as
                // with tracking points, whatever IsBaggageSubTypeEditable says.
                if(!found && !string.IsNullOrEmpty(_Parameter.BaggageSubType))
                {
                    BaggageSubTypes.Add(_Parameter.BaggageSubType);
                    SelectedBaggageSubType = BaggageSubTypes[BaggageSubTypes.Count-1];

                }

            }
        }

        public EditLoadLocationViewModel(ITBRSScannerService scannerService) : base(scannerService)
        {
        }


        public override void Init(object initData)
        {
            this.Parameter = initData as BELVERIXLocationData;
        }


        protected override Task OnActivateAsync()
        {
            // Subscribed on each activation and removed in OnDeactivateAsync, so scans reach this
            // page only while it is active. Fields are read by position: type, ULD, compartment,
            // max count, max weight, baggage type, sub-type, classes, destination and comment.
            // Fields beyond the tenth are ignored, and an empty field keeps the current value.
            // Example: "/U1/3" leaves the type alone, sets the ULD to U1 and sets the compartment
            // to 3.
            MessagingCenter.Subscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString(), (sender, arg) =>
            {
                var scanArray = arg.Split(new char[] { '/' });

                // check if we just have a ULD number.
                if (scanArray.Length == 1)
                {
                    // A scan with no slash is taken as the ULD number exactly as scanned, without
                    // trimming.
                    Parameter.ULDNr = scanArray[0];
                    Parameter.RaisePropertyChangedEvent("ULDNr");
                    return;
                }

                for (var i = 0; i < scanArray.Length; i++)
                {
                    switch (i)
                    {
                        // process type
                        case 0:
                            if (scanArray[i].Length > 0)
                            {
                                LocationTypeEnum lt;
                                // This Enum.TryParse call is case-sensitive and also accepts
                                // numeric strings. A number with no matching entry in
                                // LocationTypes changes nothing.
                                if (Enum.TryParse<LocationTypeEnum>(scanArray[i].Trim(), out lt))
                                {
                                    foreach (var item in LocationTypes)
                                    {
                                        if (item.Value == lt)
                                        {
                                            SelectedLocationType = item;
                                            break;
                                        }
                                    }
                                }

                            }
                            break;

                        // process ULD
                        case 1:
                            if (scanArray[i].Length > 0)
                            {
                                Parameter.ULDNr = scanArray[i].Trim();
                                Parameter.RaisePropertyChangedEvent("ULDNr");
                            }
                            break;

                        // process hold number
                        case 2:
                            if (scanArray[i].Length > 0)
                            {
                                Parameter.CompartmentNr = scanArray[i].Trim();
                                Parameter.RaisePropertyChangedEvent("CompartmentNr");
                            }
                            break;

                        // process max count
                        case 3:
                            if (scanArray[i].Length > 0)
                            {
                                // A non-empty field that does not parse as a short, such as "abc"
                                // or "40000", sets MaxCount to null instead of keeping the old
                                // value.
                                Parameter.MaxCount = TryParseNullableShort(scanArray[i].Trim());
                                Parameter.RaisePropertyChangedEvent("MaxCount");
                            }
                            break;

                        // process max weight
                        case 4:
                            if (scanArray[i].Length > 0)
                            {
                                Parameter.MaxWeight = TryParseNullableShort(scanArray[i].Trim());
                                Parameter.RaisePropertyChangedEvent("MaxWeight");
                            }
                            break;

                        // process baggage type
                        case 5:
                            if (scanArray[i].Length > 0)
                            {
                                BaggageTypeEnum baggageType;
                                // The value goes through SelectedBaggageType, so that setter
                                // updates the copy's BaggageType and raises its event.
                                if (Enum.TryParse<BaggageTypeEnum>(scanArray[i].Trim(), out baggageType))
                                {
                                    foreach (var item in BaggageTypes)
                                    {
                                        if (item.Value == baggageType)
                                        {
                                            SelectedBaggageType = item;
                                            break;
                                        }
                                    }
                                }

                            }
                            break;
                        // process baggage sub type
                        case 6:

                            if (scanArray[i].Length > 0)
                            {
                                scanArray[i] = scanArray[i].Trim();
                                // A sub-type scan is accepted only if it is in the list, or if the
                                // field allows free entry. When it is locked to the list an
                                // unlisted value is ignored.
                                if(IsBaggageSubTypeEditable || BaggageSubTypes.Contains(scanArray[i]))
                                SelectedBaggageSubType = scanArray[i];
                            }
                            break;


                        // process classes combined
                        case 7:
                            if (scanArray[i].Length > 0)
                            {
                                Parameter.Classes = scanArray[i].Trim();
                                Parameter.RaisePropertyChangedEvent("Classes");
                            }

                            break;
                        // process destination
                        case 8:
                            if (scanArray[i].Length > 0)
                            {
                                Parameter.Destination = scanArray[i].Trim();
                                Parameter.RaisePropertyChangedEvent("Destination");
                            }

                            break;
                        // process comment
                        case 9:
                            if (scanArray[i].Length > 0)
                            {
                                Parameter.Comment = scanArray[i].Trim();
                                Parameter.RaisePropertyChangedEvent("Comment");
                            }
                            break;
                    }

                }

            });
            return base.OnActivateAsync();
        }

        /// <summary>
        /// Parses with short.TryParse under the current culture; null stands for any failed parse.
        /// </summary>
        private short? TryParseNullableShort(string v)
        {
            short i;
            if (short.TryParse(v, out i))
                return i;

            return null;
        }

        protected override Task OnDeactivateAsync(bool close)
        {
            // Removes the subscription made in OnActivateAsync, using the same subscriber and
            // message name.
            MessagingCenter.Unsubscribe<IBarcodeDatasource, string>(this, IBarcodeDatasourceMessages.ScanData.ToString());
            return base.OnDeactivateAsync(close);
        }


    }
}
