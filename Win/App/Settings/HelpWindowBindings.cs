/*
 * Adapts the help side panel's WPF controls into F# function values. Each nested class derives
 * from FSharpFunc, or wraps one, and holds a HelpSideWindow or Grid so that F# code can call it as
 * an ordinary function. SetHelpTexts fills the panel's text blocks from a string lookup,
 * SetHelpWindowMargin puts a 6-unit gap on one side, and the four colorizers repaint one button
 * grid each from a ButtonState. The mouse classes come in four identical sets: a factory turns a
 * curried F# callback into a MouseButtonEventHandler, and attach/detach classes add or remove that
 * handler on a grid's MouseLeftButtonUp. Four command classes each open one fixed help page and
 * ignore their event arguments.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using SideWindows;
using Color = System.Drawing.Color;

namespace App.Settings;


/// <summary>
/// Holds only nested types; the F# side creates them, fills their public fields and passes them
/// around as functions.
/// </summary>
internal static class HelpWindowBindings
{
    /// <summary>
    /// Has no constructor, so sideWindow must be assigned before Invoke is called; otherwise the
    /// first property access throws NullReferenceException.
    /// </summary>
    internal sealed class SetHelpTexts : FSharpFunc<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>, Unit>
    {
        public HelpSideWindow sideWindow;

        /// <summary>
        /// getStr is given each UIStrings entry, a list of language/text pairs, and returns the
        /// single text to show, so which language is shown is decided entirely by the caller's
        /// function.
        /// </summary>
        public override Unit Invoke(FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string> getStr)
        {
            sideWindow.helpWindow.headerTextBlock.Text = getStr.Invoke(UIStrings.Strings.menu_help);
            sideWindow.helpWindow.tutorialTextBlock.Text = getStr.Invoke(UIStrings.Strings.help_tutorial);
            sideWindow.helpWindow.faqTextBlock.Text = getStr.Invoke(UIStrings.Strings.help_faq);
            sideWindow.helpWindow.contactTextBlock.Text = getStr.Invoke(UIStrings.Strings.help_contactsupport);
            sideWindow.helpWindow.licenceTextBlock.Text = getStr.Invoke(UIStrings.Strings.help_licenceterms);
            // FSharp.Core represents the Unit value as null, so returning null is the normal
            // result of a function that returns unit.
            return null;
        }
    }

    /// <summary>
    /// Like the other sideWindow holders, the field must be set after construction and before the
    /// first Invoke.
    /// </summary>
    internal sealed class SetHelpWindowMargin : FSharpFunc<bool, Unit>
    {
        public HelpSideWindow sideWindow;

        public override Unit Invoke(bool showOnRight)
        {
            HelpWindow helpWindow = sideWindow.helpWindow;
            // The gap always sits on the side facing away from the screen edge: showOnRight true
            // gives Thickness(6, 0, 0, 0), false gives Thickness(0, 0, 6, 0); top and bottom stay
            // 0.
            double left = showOnRight ? 6d : 0d;
            double right = showOnRight ? 0d : 6d;
            helpWindow.Margin = new Thickness(left, 0d, right, 0d);
            return null;
        }
    }

    /// <summary>
    /// The four colorizers differ only in which grid of helpWindow they repaint, so a change to the
    /// colour rule has to be made in all four.
    /// </summary>
    internal sealed class TutorialButtonColorizer : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
    {
        public HelpSideWindow sideWindow;

        public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
        {
            Grid button = sideWindow.helpWindow.tutorialButton;
            // colToBrush is an F# function value taking a System.Drawing.Color, which is why the
            // alias at the top maps Color to the drawing type rather than the WPF one.
            FSharpFunc<Color, SolidColorBrush> toBrush = UIUtilsWPF.colToBrush;
            // Tag is the case index of the F# ButtonState union; case 1 gets gray and every other
            // case, including any added later, gets cyan.
            Color color = state.Tag == 1 ? UIUtilsWPF.UIColors.gray : UIUtilsWPF.UIColors.cyan;
            button.Background = toBrush.Invoke(color);
            return null;
        }
    }

    /// <summary>
    /// Same rule as TutorialButtonColorizer, applied to faqButton.
    /// </summary>
    internal sealed class FaqButtonColorizer : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
    {
        public HelpSideWindow sideWindow;

        public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
        {
            Grid button = sideWindow.helpWindow.faqButton;
            FSharpFunc<Color, SolidColorBrush> toBrush = UIUtilsWPF.colToBrush;
            Color color = state.Tag == 1 ? UIUtilsWPF.UIColors.gray : UIUtilsWPF.UIColors.cyan;
            button.Background = toBrush.Invoke(color);
            return null;
        }
    }

    /// <summary>
    /// Same rule, applied to supportButton.
    /// </summary>
    internal sealed class SupportButtonColorizer : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
    {
        public HelpSideWindow sideWindow;

        public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
        {
            Grid button = sideWindow.helpWindow.supportButton;
            FSharpFunc<Color, SolidColorBrush> toBrush = UIUtilsWPF.colToBrush;
            Color color = state.Tag == 1 ? UIUtilsWPF.UIColors.gray : UIUtilsWPF.UIColors.cyan;
            button.Background = toBrush.Invoke(color);
            return null;
        }
    }

    /// <summary>
    /// Same rule, applied to licenceButton.
    /// </summary>
    internal sealed class LicenceButtonColorizer : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
    {
        public HelpSideWindow sideWindow;

        public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
        {
            Grid button = sideWindow.helpWindow.licenceButton;
            FSharpFunc<Color, SolidColorBrush> toBrush = UIUtilsWPF.colToBrush;
            Color color = state.Tag == 1 ? UIUtilsWPF.UIColors.gray : UIUtilsWPF.UIColors.cyan;
            button.Background = toBrush.Invoke(color);
            return null;
        }
    }

    /// <summary>
    /// Subscribes the given delegate to the grid it was built with; the grid is fixed at
    /// construction.
    /// </summary>
    internal sealed class AttachMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal AttachMouseUpHandler(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // Adding the same delegate twice makes it run twice per click, so each attach should
            // be paired with one detach.
            eventTarget.MouseLeftButtonUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Undoes AttachMouseUpHandler for the same grid.
    /// </summary>
    internal sealed class DetachMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal DetachMouseUpHandler(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            // Delegate removal matches on target and method, so only the exact handler instance
            // that was added is removed; a handler from a new factory call is a different instance
            // and removal silently does nothing.
            eventTarget.MouseLeftButtonUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Bridges WPF's two-argument event signature to a curried F# function of sender then event
    /// args.
    /// </summary>
    internal sealed class MouseButtonCallbackAdapter
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackAdapter(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs e)
        {
            // InvokeFast applies both arguments in one call when the callback is compiled as a
            // two-argument function, and otherwise applies them one after the other.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Each Invoke builds a new adapter and so a new delegate; callers that later detach must keep
    /// the returned handler rather than calling the factory again.
    /// </summary>
    internal sealed class MouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseButtonHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackAdapter(callback).Invoke);
        }
    }

    /// <summary>
    /// Opens the user guide page on a mouse-up; the event arguments are not read.
    /// </summary>
    internal sealed class OpenUserGuideCommand : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        internal OpenUserGuideCommand()
        {
        }

        public override Unit Invoke(MouseButtonEventArgs args)
        {
            UIUtilsWPF.openUrl("http://helpdesk.example/userguide");
            return null;
        }
    }

    /// <summary>
    /// Behaves like AttachMouseUpHandler; it is a separate type so each help button has its own
    /// set.
    /// </summary>
    internal sealed class AttachMouseUpHandlerAlt : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal AttachMouseUpHandlerAlt(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Behaves like DetachMouseUpHandler; the same same-instance rule applies.
    /// </summary>
    internal sealed class DetachMouseUpHandlerAlt : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal DetachMouseUpHandlerAlt(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same bridging as MouseButtonCallbackAdapter.
    /// </summary>
    internal sealed class MouseButtonCallbackAdapterAlt
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackAdapterAlt(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs e)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Same as MouseButtonHandlerFactory, producing a fresh delegate on every call.
    /// </summary>
    internal sealed class MouseButtonHandlerFactoryAlt : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseButtonHandlerFactoryAlt()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackAdapterAlt(callback).Invoke);
        }
    }

    /// <summary>
    /// Opens the FAQ page; the event arguments are not read.
    /// </summary>
    internal sealed class OpenFaqCommand : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        internal OpenFaqCommand()
        {
        }

        public override Unit Invoke(MouseButtonEventArgs args)
        {
            UIUtilsWPF.openUrl("http://helpdesk.example/faq");
            return null;
        }
    }

    /// <summary>
    /// Same subscription behaviour as the other attach classes.
    /// </summary>
    internal sealed class AttachMouseUpHandlerExtra : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal AttachMouseUpHandlerExtra(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same removal behaviour as the other detach classes.
    /// </summary>
    internal sealed class DetachMouseUpHandlerExtra : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal DetachMouseUpHandlerExtra(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same bridging from sender and args to the curried callback.
    /// </summary>
    internal sealed class MouseButtonCallbackAdapterExtra
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackAdapterExtra(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs e)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Fresh adapter and delegate on every call, as with the other factories.
    /// </summary>
    internal sealed class MouseButtonHandlerFactoryExtra : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseButtonHandlerFactoryExtra()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackAdapterExtra(callback).Invoke);
        }
    }

    /// <summary>
    /// Opens the support page; the event arguments are not read.
    /// </summary>
    internal sealed class OpenSupportCommand : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        internal OpenSupportCommand()
        {
        }

        public override Unit Invoke(MouseButtonEventArgs args)
        {
            UIUtilsWPF.openUrl("http://helpdesk.example/support");
            return null;
        }
    }

    /// <summary>
    /// Last of the four identical attach classes.
    /// </summary>
    internal sealed class AttachMouseUpHandlerLast : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal AttachMouseUpHandlerLast(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Last of the four identical detach classes.
    /// </summary>
    internal sealed class DetachMouseUpHandlerLast : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal DetachMouseUpHandlerLast(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            eventTarget.MouseLeftButtonUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Last of the four identical adapters.
    /// </summary>
    internal sealed class MouseButtonCallbackAdapterLast
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonCallbackAdapterLast(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs e)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Last of the four identical factories.
    /// </summary>
    internal sealed class MouseButtonHandlerFactoryLast : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseButtonHandlerFactoryLast()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonCallbackAdapterLast(callback).Invoke);
        }
    }

    /// <summary>
    /// Opens the licence terms page; the event arguments are not read.
    /// </summary>
    internal sealed class OpenEulaCommand : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        internal OpenEulaCommand()
        {
        }

        public override Unit Invoke(MouseButtonEventArgs args)
        {
            UIUtilsWPF.openUrl("http://helpdesk.example/eula");
            return null;
        }
    }
}
