/*
 * Lets a window opt in from XAML to having its placement restored when shown and recorded when
 * closed, through the shared local settings storage. Setting either attached property to true
 * subscribes to the window's IsVisibleChanged and Closed events, and setting it to false
 * unsubscribes. The WithModel variant also loads the window's DataContext after placement is
 * restored and saves it after placement is recorded. Targets other than Window are ignored.
 */
using System.Windows;

namespace Lanvolia.WcfClient.Plugins.Eplan2.LocalConfig
{
    public class LoadSaveSettingsAttachedBehaviour
    {
        #region AttachedProperties

        public static readonly DependencyProperty LoadSaveSettingsProperty = DependencyProperty.RegisterAttached("LoadSaveSettings", typeof(bool), typeof(LoadSaveSettingsAttachedBehaviour), new UIPropertyMetadata(false, OnLoadSaveSettingsChanged));

        public static bool GetLoadSaveSettings(DependencyObject o)
        {
            return (bool)o.GetValue(LoadSaveSettingsProperty);
        }

        public static void SetLoadSaveSettings(DependencyObject o, bool value)
        {
            o.SetValue(LoadSaveSettingsProperty, value);
        }

        public static readonly DependencyProperty LoadSaveSettingsWithModelProperty = DependencyProperty.RegisterAttached("LoadSaveSettingsWithModel", typeof(bool), typeof(LoadSaveSettingsAttachedBehaviour), new UIPropertyMetadata(false, OnLoadSaveSettingsWithModelChanged));

        public static bool GetLoadSaveSettingsWithModel(DependencyObject o)
        {
            return (bool)o.GetValue(LoadSaveSettingsWithModelProperty);
        }

        public static void SetLoadSaveSettingsWithModel(DependencyObject o, bool value)
        {
            o.SetValue(LoadSaveSettingsWithModelProperty, value);
        }

        #endregion

        /// <summary>
        /// Resolved on each access; GetLocalSettings returns the same lazily loaded instance every
        /// time.
        /// </summary>
        private static ISettingsStorage Settings
        {
            get
            {
                return SettingsStorage.GetLocalSettings();
            }
        }

        #region Event handlers

        /// <summary>
        /// The callback runs only when the value changes, so setting true twice does not subscribe
        /// twice.
        /// </summary>
        private static void OnLoadSaveSettingsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var window = dependencyObject as Window;
            if (window == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                window.IsVisibleChanged += WindowIsVisibleChanged;
                window.Closed += WindowClosed;
            }
            else
            {
                window.IsVisibleChanged -= WindowIsVisibleChanged;
                window.Closed -= WindowClosed;
            }
        }

        private static void OnLoadSaveSettingsWithModelChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var window = dependencyObject as Window;
            if (window == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                window.IsVisibleChanged += WindowIsVisibleChangedWithModel;
                window.Closed += WindowClosedWithModel;
            }
            else
            {
                window.IsVisibleChanged -= WindowIsVisibleChangedWithModel;
                window.Closed -= WindowClosedWithModel;
            }
        }

        /// <summary>
        /// Runs on every visibility change but acts only when the window becomes visible. Placement
        /// and model settings are therefore reapplied on each show, not only the first.
        /// </summary>
        private static void WindowIsVisibleChangedWithModel(object sender, DependencyPropertyChangedEventArgs e)
        {
            var window = sender as Window;
            if (window != null && window.IsVisible)
            {
                Settings.WindowOpened(window);
                InConfigLoaderSaver.Load(window.DataContext, Settings);
            }
        }

        /// <summary>
        /// Placement is recorded before the model is saved into the same storage object.
        /// </summary>
        private static void WindowClosedWithModel(object sender, System.EventArgs e)
        {
            var window = sender as Window;
            if (window != null)
            {
                Settings.WindowClosed(window);
                InConfigLoaderSaver.Save(window.DataContext, Settings);
            }
        }

        private static void WindowIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var window = sender as Window;
            if (window != null && window.IsVisible)
            {
                Settings.WindowOpened(window);
            }
        }

        private static void WindowClosed(object sender, System.EventArgs e)
        {
            var window = sender as Window;
            if (window != null)
            {
                Settings.WindowClosed(window);
            }
        }

        #endregion
    }
}
