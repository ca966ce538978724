/*
 * Runs a caller's action on a background task while a modal window is shown, so the caller waits
 * without the UI thread doing the work. Run shows the window and, once it has closed, rethrows any
 * exception the action raised. Closing is refused while the action is pending; the task clears it,
 * then closes the window on the UI thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Eplan.EplApi.Base;
using Eplan.EplApi.DataModel;
using Eplan.EplApi.DataModel.Graphics;
using Eplan.EplApi.Gui;
using Lanvolia.WcfClient.Plugins.Client;
using Lanvolia.WcfClient.Plugins.Common;
using Lanvolia.WcfClient.Plugins.Common.Interfaces;
using Lanvolia.WcfClient.Plugins.Eplan2.EplAddin;
using Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig;
using Lanvolia.WcfClient.Plugins.Eplan2.Properties;
using Newtonsoft.Json;
using Evlevel.Common.Extensions;
using Action = System.Action;

namespace Lanvolia.WcfClient.Plugins.Eplan2.Dialogs;

/// <summary>
/// Interaction logic for Connected.xaml
/// </summary>
public partial class Connected : Window
{
    private Action _actionToDo;
    public Connected(Action actionToDo)
    {
        InitializeComponent();
        _actionToDo = actionToDo;
    }

    public Exception Exception { get; private set; }

    public static void Run(Action action)
    {
        var wnd = new Connected(action);
        wnd.ShowDialog();
        if(wnd.Exception != null)
        {
            throw wnd.Exception;
        }
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
        // Both a user close and a Close call are cancelled while an action is stored, so the task
        // has to clear it before its continuation calls Close.
        if(_actionToDo != null)
        {
            e.Cancel = true;
        }
    }

    private void Connected_OnLoaded(object sender, RoutedEventArgs e)
    {
        Task.Factory.StartNew(() =>
        {
            if(_actionToDo != null)
            {
                try
                {
                    _actionToDo();
                }
                catch (Exception ex)
                {
                    Exception = ex;
                }
                finally
                {
                    // Cleared in finally, so the later Close succeeds whether or not the action
                    // threw.
                    _actionToDo = null;
                }
            }
        })
            .ContinueWith(x => this.Dispatcher.Invoke((Action)Close));
    }
}
