/*
 * A view model for a find page that fetches cloud statistics for one application and exposes them
 * to data binding. Running FindCommand calls doFind, which queries CloudMatrixService and
 * deserializes its result as a CloudResult. It copies four totals and a per-unit list into the
 * view model. Change notifications for all of these are raised together once the data is in place.
 */
using LannoRen.Global;
using LannoRen.Service;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;

namespace LannoRen.ViewModels
{
    public class FindPageViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// doFind clears and refills this same instance rather than assigning a new one, so
        /// bindings to it follow the Clear and Add changes.
        /// </summary>
        private ObservableCollection<AppInfo> _appsInfoList = new ObservableCollection<AppInfo>();

        public ObservableCollection<AppInfo> AppsInfoList
        {
            get => _appsInfoList;
            set
            {
                if (_appsInfoList != value)
                {
                    _appsInfoList = value;
                    OnPropertyChange("AppsInfoList");
                }
            }
        }

        private string? _appName;

        public string? AppName
        {
            get => _appName;
            set
            {
                if (_appName != value)
                {
                    _appName = value;
                    OnPropertyChange("AppName");
                }
            }
        }

        /// <summary>
        /// UnitsCount and the three counts after it are filled by doFind; each setter raises
        /// PropertyChanged only when the value really changes.
        /// </summary>
        private int _unitsCount;

        public int UnitsCount
        {
            get => _unitsCount;
            set
            {
                if (_unitsCount != value)
                {
                    _unitsCount = value;
                    OnPropertyChange("UnitsCount");
                }
            }
        }

        private int _installCount;

        public int InstallCount
        {
            get => _installCount;
            set
            {
                if (_installCount != value)
                {
                    _installCount = value;
                    OnPropertyChange("InstallCount");
                }
            }
        }

        private int _uninstallCount;

        public int UninstallCount
        {
            get => _uninstallCount;
            set
            {
                if (_uninstallCount != value)
                {
                    _uninstallCount = value;
                    OnPropertyChange("UninstallCount");
                }
            }
        }

        private int _usageCount;

        public int UsageCount
        {
            get => _usageCount;
            set
            {
                if (_usageCount != value)
                {
                    _usageCount = value;
                    OnPropertyChange("UsageCount");
                }
            }
        }

        public RelayCommand FindCommand { get; private set; }

        /// <summary>
        /// The constructor sets the backing field and raises the AppName notification by hand, so
        /// the page starts with "Smart Backup" shown.
        /// </summary>
        public FindPageViewModel()
        {
            FindCommand = new RelayCommand(doFind, null);

            _appName = "Smart Backup";
            OnPropertyChange("AppName");
        }

        /// <summary>
        /// Runs the cloud query, then maps the deserialized totals and rows onto the bound
        /// properties and the list.
        /// </summary>
        private void doFind()
        {
            // 得到本机物理地址
            var macAddr = (from nic in NetworkInterface.GetAllNetworkInterfaces()
                           where nic.OperationalStatus == OperationalStatus.Up
                           select nic.GetPhysicalAddress().ToString()).FirstOrDefault();

            
            // The query runs first, so that cloudResult is read only after this call has returned.
            CloudMatrixService.query_cloudmatrix_interval();

            var res = JsonConvert.DeserializeObject<CloudResult>(CloudMatrixService.cloudResult);

            // The backing fields are written directly, which skips the per-setter notifications;
            // the calls at the end of the method raise them instead.
            _unitsCount = res.UUIDTotalCount;
            _installCount = res.TotalSetupCount;
            _usageCount = res.TotalUsageCount;
            _uninstallCount = res.TotalUninstallCount;

            if (_appsInfoList.Count > 0)
            {
                _appsInfoList.Clear();
            }

            foreach (var item in res.AppInfoList)
            {
                var appItem = new AppInfo();
                appItem.uuId = item.uuId;
                // Every row gets the fixed name "Smart Backup" and an empty update date, whatever
                // the result holds for these.
                appItem.appName = "Smart Backup";
                appItem.usageCount = item.usageCount;
                appItem.setupCount = item.setupCount;
                appItem.uninstallCount = item.uninstallCount;
                appItem.updateDate = string.Empty;

                _appsInfoList.Add(appItem);
            }

            // These notifications are raised even when the values are unchanged, so the view
            // re-reads all five after each find.
            OnPropertyChange("AppsInfoList");
            OnPropertyChange("UnitsCount");
            OnPropertyChange("InstallCount");
            OnPropertyChange("UninstallCount");
            OnPropertyChange("UsageCount");
        }

        /// <summary>
        /// Sends the change event for the given property name, and does nothing when no handler is
        /// attached.
        /// </summary>
        public void OnPropertyChange(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
