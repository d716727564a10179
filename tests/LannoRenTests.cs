/*
 * Drives the find page view model against a local HTTP server that stands in for the statistics
 * service. The settings URL is pointed at the server, and FindCommand is run twice with a
 * different answer each time. After each run the test checks the totals, the rows of the app list
 * and the order of change notifications.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using LannoRen.ViewModels;
using Xunit;

namespace Tests
{
    public class LannoRenTests
    {
        [Fact]
        public void FindCommand_fills_totals_and_list_from_the_service_and_refills_on_the_next_find()
        {
            var answers = new[]
            {
                "{\"UUIDTotalCount\":2,\"TotalSetupCount\":3,\"TotalUsageCount\":40,\"TotalUninstallCount\":1,\"AppInfoList\":[" +
                "{\"uuId\":\"A1\",\"appName\":\"x\",\"usageCount\":30,\"setupCount\":2,\"uninstallCount\":1,\"updateDate\":\"2024-01-02\"}," +
                "{\"uuId\":\"B2\",\"appName\":\"y\",\"usageCount\":10,\"setupCount\":1,\"uninstallCount\":0,\"updateDate\":\"2024-01-03\"}]}",
                "{\"UUIDTotalCount\":1,\"TotalSetupCount\":1,\"TotalUsageCount\":5,\"TotalUninstallCount\":0,\"AppInfoList\":[" +
                "{\"uuId\":\"C3\",\"appName\":\"z\",\"usageCount\":5,\"setupCount\":1,\"uninstallCount\":0}]}"
            };
            var files = new Dictionary<string, byte[]> { { "/interval", Encoding.UTF8.GetBytes(answers[0]) } };
            using (var server = new Local_Http_Server(files))
            {
                // Settings is reached through reflection on the view model's assembly. Its
                // CloudMatrixUrl entry is the address the finds request, which is why the server
                // records the /interval path twice at the end.
                var settings = (SettingsBase)typeof(FindPageViewModel).Assembly.GetType("LannoRen.Properties.Settings")
                    .GetProperty("Default").GetValue(null);
                settings["CloudMatrixUrl"] = server.Base + "interval";
                var vm = new FindPageViewModel();
                // Kept to prove later that a second find refills this same collection instead of
                // replacing it.
                var list = vm.AppsInfoList;
                var raised = new List<string>();
                vm.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

                vm.FindCommand.Execute(null);

                Assert.Equal(new[] { 2, 3, 40, 1 }, new[] { vm.UnitsCount, vm.InstallCount, vm.UsageCount, vm.UninstallCount });
                Assert.Equal(new[] { "A1", "B2" }, vm.AppsInfoList.Select(a => a.uuId));
                Assert.Equal(new[] { 30, 10 }, vm.AppsInfoList.Select(a => a.usageCount));
                Assert.Equal(new[] { 2, 1 }, vm.AppsInfoList.Select(a => a.setupCount));
                Assert.Equal(new[] { 1, 0 }, vm.AppsInfoList.Select(a => a.uninstallCount));
                // Whatever appName and updateDate the service sends, each row must show Smart
                // Backup and an empty date.
                Assert.All(vm.AppsInfoList, a => Assert.Equal("Smart Backup", a.appName));
                Assert.All(vm.AppsInfoList, a => Assert.Equal("", a.updateDate));
                // Each find raises five notifications in this order; the second find adds five
                // more, giving the count of 10 below.
                Assert.Equal(new[] { "AppsInfoList", "UnitsCount", "InstallCount", "UninstallCount", "UsageCount" }, raised);

                files["/interval"] = Encoding.UTF8.GetBytes(answers[1]);
                vm.FindCommand.Execute(null);

                Assert.Same(list, vm.AppsInfoList);
                Assert.Equal(new[] { "C3" }, vm.AppsInfoList.Select(a => a.uuId));
                Assert.Equal(new[] { 1, 1, 5, 0 }, new[] { vm.UnitsCount, vm.InstallCount, vm.UsageCount, vm.UninstallCount });
                Assert.Equal(10, raised.Count);
                Assert.Equal(new[] { "/interval", "/interval" }, server.Paths);
            }
        }
    }
}
