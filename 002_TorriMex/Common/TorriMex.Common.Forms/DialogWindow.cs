/*
 * Builds a window around an IDialogContentProvider. It takes the title and size from the provider,
 * makes one Button per DialogButtonData in a bottom bar with left, right and centered groups, and
 * puts the provider's content above the bar. Button enablement follows provider.CanExecuteCommand
 * and is refreshed on each CommandManager.RequerySuggested until the window closes. A click, or
 * the provider's CallDefaultButtonCommand, goes through Execute. Execute has the provider run the
 * command and passes the resulting CommandResult to Apply. On close the requery handler is removed
 * and the content detached.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace TorriMex.Common.Forms
{
    /// <summary>
    /// Modal WPF window that shows the control of an IDialogContentProvider above a bar with its
    /// buttons. A button runs its command through the provider, and the CommandResult decides
    /// whether the window closes.
    /// </summary>
    public class DialogWindow : Window
    {
        private readonly IDialogContentProvider provider;
        /// <summary>
        /// Keeps each Button with its data so RefreshButtons can set its IsEnabled from the
        /// command.
        /// </summary>
        private readonly List<KeyValuePair<Button, DialogButtonData>> buttons = new List<KeyValuePair<Button, DialogButtonData>>();
        /// <summary>
        /// The first button flagged DefaultButton, or else the first button listed; null when there
        /// are no buttons.
        /// </summary>
        private DialogButtonData defaultButton;

        /// <param name="provider">Content, title, size and buttons of the dialog.</param>
        /// <param name="owner">Native handle of the owner window; IntPtr.Zero for none.</param>
        /// <param name="resizable">Whether the user may resize the window.</param>
        public DialogWindow(IDialogContentProvider provider, IntPtr owner, bool resizable)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");
            this.provider = provider;

            // WindowInteropHelper lets a native, possibly non-WPF, window own this one.
            // CenterOwner relies on that owner.
            if (owner != IntPtr.Zero)
                new WindowInteropHelper(this).Owner = owner;
            WindowStartupLocation = owner != IntPtr.Zero ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            ResizeMode = resizable ? ResizeMode.CanResizeWithGrip : ResizeMode.NoResize;
            ShowInTaskbar = false;
            Title = provider.Title;

            Size size = provider.PreferredSize;
            // NaN, infinite, zero or negative lengths keep the window's default. For example, a
            // preferred size of (NaN, 300) sets only Height.
            if (IsUsable(size.Width))
                Width = size.Width;
            if (IsUsable(size.Height))
                Height = size.Height;

            // The center panel is added last, so it fills the space between the left and right
            // panels. Its centered alignment puts Bottom buttons in the middle.
            DockPanel bar = new DockPanel { LastChildFill = true, Margin = new Thickness(6) };
            StackPanel left = new StackPanel { Orientation = Orientation.Horizontal };
            StackPanel right = new StackPanel { Orientation = Orientation.Horizontal };
            StackPanel center = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            DockPanel.SetDock(left, Dock.Left);
            DockPanel.SetDock(right, Dock.Right);
            bar.Children.Add(left);
            bar.Children.Add(right);
            bar.Children.Add(center);

            if (provider.ButtonsData != null)
            {
                foreach (DialogButtonData data in provider.ButtonsData)
                {
                    Button button = new Button { Content = data.Content, MinWidth = 75, Margin = new Thickness(3, 0, 3, 0) };
                    DialogButtonData current = data;
                    button.Click += (s, e) => Execute(current);
                    // Flags is set only by the ButtonFlags constructor, so a button made with an
                    // ID alone is never the default here. Only the first flagged button gets
                    // IsDefault and answers Enter.
                    if (data.Flags == ButtonFlags.DefaultButton && defaultButton == null)
                    {
                        button.IsDefault = true;
                        defaultButton = data;
                    }
                    switch (data.DockSide)
                    {
                        case DockSide.Left: left.Children.Add(button); break;
                        case DockSide.Bottom: center.Children.Add(button); break;
                        default: right.Children.Add(button); break;
                    }
                    buttons.Add(new KeyValuePair<Button, DialogButtonData>(button, data));
                }
                // This fallback button serves only CallDefaultButtonCommand; it is not made
                // IsDefault, so Enter does not press it.
                if (defaultButton == null && provider.ButtonsData.Count > 0)
                    defaultButton = provider.ButtonsData[0];
            }
            // Does nothing when the dialog has no buttons.
            provider.CallDefaultButtonCommand = () =>
            {
                if (defaultButton != null)
                    Execute(defaultButton);
            };

            DockPanel root = new DockPanel();
            DockPanel.SetDock(bar, Dock.Bottom);
            // The bar is added first and docked to the bottom, so the content, added last, fills
            // the remaining space.
            root.Children.Add(bar);
            if (provider.ContentPresenter != null)
                root.Children.Add(provider.ContentPresenter);
            Content = root;

            // Sets the initial enablement before any requery happens.
            RefreshButtons();
            CommandManager.RequerySuggested += OnRequerySuggested;
            Closed += (s, e) =>
            {
                CommandManager.RequerySuggested -= OnRequerySuggested;
                // Frees the content, so the provider can be shown again in a new window.
                root.Children.Remove(provider.ContentPresenter);
            };
        }

        /// <summary>
        /// The provider this window shows.
        /// </summary>
        public IDialogContentProvider ContentProvider
        {
            get { return provider; }
        }

        private static bool IsUsable(double length)
        {
            return !double.IsNaN(length) && !double.IsInfinity(length) && length > 0;
        }

        private void OnRequerySuggested(object sender, EventArgs e)
        {
            RefreshButtons();
        }

        private void RefreshButtons()
        {
            foreach (KeyValuePair<Button, DialogButtonData> pair in buttons)
                pair.Key.IsEnabled = pair.Value.Command == null || provider.CanExecuteCommand(pair.Value.Command);
        }

        private void Execute(DialogButtonData data)
        {
            // CallDefaultButtonCommand reaches here without going through the button, so
            // CanExecute is checked again. A null command is still passed on to ExecuteCommand.
            if (data.Command != null && !provider.CanExecuteCommand(data.Command))
                return;
            Apply(provider.ExecuteCommand(this, data.Command));
        }

        /// <summary>
        /// Closes the window for the results that end the dialog; the others leave it open.
        /// </summary>
        private void Apply(CommandResult result)
        {
            bool? dialogResult;
            switch (result)
            {
                case CommandResult.OK:
                case CommandResult.Accept:
                case CommandResult.Accepted:
                case CommandResult.Succeeded:
                case CommandResult.CloseWithOK:
                case CommandResult.DIALOG_CLOSE_OK:
                case CommandResult.CloseContentOnly:
                case CommandResult.CommandCanceled:
                    dialogResult = true;
                    break;
                case CommandResult.NOK:
                case CommandResult.Cancel:
                case CommandResult.Canceled:
                case CommandResult.CloseWithCancel:
                case CommandResult.DIALOG_CLOSE_CANCEL:
                case CommandResult.CloseWindow:
                case CommandResult.CommandFinished:
                    dialogResult = false;
                    break;
                default:
                    return;
            }
            // A result that comes while the window is not visible, for example after it has
            // closed, changes nothing.
            if (!IsVisible)
                return;
            try
            {
                // DialogResult may be set only on a window shown by ShowDialog; setting it closes
                // the window.
                DialogResult = dialogResult;
            }
            catch (InvalidOperationException)
            {
                // On a window shown with Show, setting DialogResult throws, so the window is
                // closed without a result.
                Close();
            }
        }
    }
}
