/*
 * Hosts the installer window: it binds an InstallViewModel, closes the bootstrapper splash screen
 * once loaded, and shows whichever page PageHandler reports as current, updating on every
 * PageIsChanged event. The Abort, Next, Previous and Print buttons are not handled here but
 * forwarded to the InstallPageController of the page in Main, so that page decides what each
 * button does. Closing the window shuts down both the dispatcher registered in the container and
 * the window's own dispatcher.
 */
using System;

namespace Ralsaza.Common.Setup.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using Helpers;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using ViewModels;

    public partial class InstallView : Window
    {
        public InstallViewModel ViewModel;

        public InstallView(InstallViewModel vm)
        {
            this.InitializeComponent();
            this.ViewModel = vm;
            this.Loaded += (sender, e) =>
            {
                // Engine is the WiX bootstrapper engine; the splash screen stays up until this
                // window has loaded.
                vm.BootstrapperApplicationModel.BootstrapperApplication.Engine.CloseSplashScreen();
            };

            this.DataContext = this.ViewModel;

            //Now we can get the handle:
            this.ViewModel.ViewWindowHandle = new WindowInteropHelper(this).EnsureHandle();
            this.ViewModel.ApplyCompleteHandler += (sa, ea) =>
            {
                switch (ea.Result)
                {
                    case Result.Ok: break;
                    case Result.Abort: break;
                }
            };
        }

        /// <summary>
        /// Main.Content must implement IPage, and the click is passed on together with the sending
        /// button.
        /// </summary>
        private void AbortButton_Click(object sender, RoutedEventArgs e)
        {
            ((IPage)this.Main.Content).InstallPageController.AbortButton.Click((Button)sender);
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            ((IPage)this.Main.Content).InstallPageController.NextButton.Click((Button)sender);
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            ((IPage)this.Main.Content).InstallPageController.PreviousButton.Click((Button)sender);
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            ((IPage)this.Main.Content).InstallPageController.PrintButton.Click((Button)sender);
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            try
            {
                // The container's Dispatcher is shut down first, then this window's; the finally
                // block writes "End" even if either call throws.
                DIHelper.Container.GetInstance<System.Windows.Threading.Dispatcher>().InvokeShutdown();

                this.Dispatcher.InvokeShutdown();
            }
            finally
            {
                System.Console.WriteLine("End");
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.ViewModel.PageContent = PageHandler.Current();

            // From here on, each page change in PageHandler replaces PageContent, which decides
            // the page the window shows.
            PageHandler.PageIsChanged += delegate (object s, PageEventArgs ev)
            {
                this.ViewModel.PageContent = ev.Page;
            };

            this.FullVersionText.Text = Settings.FullProductVersion;
        }
    }
}
