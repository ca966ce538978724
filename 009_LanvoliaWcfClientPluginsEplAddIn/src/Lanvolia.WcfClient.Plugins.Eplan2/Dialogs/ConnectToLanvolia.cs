/*
 * Shows a waiting window and, once it has loaded, connects to the plugin service on a background
 * task. If the first attempt fails, it launches the application and then keeps retrying until a
 * connected service no longer reports Starting. Callers read the result from Service and Cancelled
 * after the window closes itself on the UI thread.
 */
using System;
using System.Windows;
using Lanvolia.WcfClient.Plugins.Client;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs;

public partial class ConnectToLanvolia : Window
{
    public ConnectToLanvolia()
    {
        InitializeComponent();
        // Cancelled starts true, so closing the window mid-loop (which ends the loop through
        // IsVisible) leaves it reporting cancellation.
        Cancelled = true;
    }

    public IPluginService Service { get; private set; }
    public bool Cancelled { get; private set; }

    private void TryStartClient()
    {
        // Shared by both lambdas; it is set only when a ready service is found, and the
        // continuation reads it to pick the result.
        var status = false;
        System.Threading.Tasks.Task.Factory.StartNew(() =>
        {
            var endTime = DateTime.Now.AddSeconds(90);
            IPluginService pluginService = null;
            if(!ConnectTo.TryConnect(ref pluginService))
            {
                // A failed first attempt starts the application and waits two seconds before
                // polling begins.
                ConnectTo.TryLaunchLanvolia();
                System.Threading.Thread.Sleep(2000);
            }
            while(IsVisible)
            {
                if(endTime.Subtract(DateTime.Now).TotalSeconds < 0)
                {
                    Cancelled = false;
                    return;
                }
                try
                {
                    // A connection counts only once the status is no longer Starting; exceptions
                    // from a half-started service are swallowed so polling continues.
                    if(ConnectTo.TryConnect(ref pluginService) && pluginService.GetCurrentApplicationStatus() != ApplicationStatus.Starting)
                    {
                        Service = pluginService;
                        status = true;
                        break;
                    }
                }
                catch(Exception)
                {
                }
            }
        }).ContinueWith(x => this.Dispatcher.Invoke(() =>
        {
            // Runs on the UI thread through the Dispatcher, because the continuation itself runs
            // on a pool thread.
            if(status == false)
            {
                Service = null;
            }
            else
            {
                Cancelled = false;
            }
            Close();
        }));
    }
    private void ConnectToLanvolia_OnLoaded(object sender, RoutedEventArgs e)
    {
        TryStartClient();
    }
}
