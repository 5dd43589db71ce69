/*
 * Turns WPF keyboard and mouse events on the settings side window into F# function values and Rx
 * subjects. Key presses and releases are converted to `Keys`, and keys with no conversion are
 * dropped. Pressed keys are added to, and released keys removed from, a `BehaviorSubject` holding
 * a (modifiers, other keys) pair. That pair can be traced, or forwarded as a combo when it has
 * both parts. For the button grids, `ButtonStateVisualizer` writes the enabled flag into
 * `grid.Tag`, and `TaggedClickHandler` reads it back before running its action, so the visualizer
 * must run at least once before a click is handled.
 */
using System;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Keys = System.Windows.Forms.Keys;

namespace App.Settings
{
    internal static partial class EventWiring
    {
        internal sealed partial class RoutedCallbackAdapter
        {
            /// <summary>
            /// Keeps the curried callback so `Invoke` can be handed to WPF as a plain two-argument
            /// delegate.
            /// </summary>
            public RoutedCallbackAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(object sender, RoutedEventArgs args)
            {
                // `InvokeFast` applies both arguments at once when the callback is an optimized
                // two-argument closure. Otherwise it applies them one after the other.
                FSharpFunc<object, RoutedEventArgs>.InvokeFast(callback, sender, args);
            }
        }

        /// <summary>
        /// Builds a `RoutedEventHandler` out of a curried F# callback of sender then args.
        /// </summary>
        internal sealed class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
        {
            internal RoutedEventHandlerFactory2()
            {
            }

            public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
            {
                // Each call creates a new adapter and a new delegate. Two calls with the same
                // callback therefore give delegates that are not equal, and detaching with `-=`
                // only works with the exact instance that was attached.
                return new RoutedEventHandler(new RoutedCallbackAdapter(callback).Invoke);
            }
        }

        internal sealed partial class KeyComboListAction : FSharpFunc<Tuple<FSharpList<Keys>, FSharpList<Keys>>, Unit>
        {
            internal KeyComboListAction()
            {
            }

            /// <summary>
            /// Traces the keys held on the settings view: modifiers, then the other keys.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpList<Keys>, FSharpList<Keys>> tupledArg)
            {
                // `string.Join` walks each `FSharpList` as an `IEnumerable`. For example,
                // ([Control; Shift], [A]) traces "settings keys: Control + Shift; A".
                DraleRel.Core.trace("settings keys: " + string.Join(" + ", tupledArg.Item1) + "; " + string.Join(", ", tupledArg.Item2));
                // F# `unit` is represented by null at runtime.
                return null;
            }
        }

        internal sealed class PressedKeyHandler
        {
            /// <summary>
            /// Both fields are public and are assigned by whoever creates the handler; they must be
            /// set before the first key event.
            /// </summary>
            public SideWindows.SettingsSideWindow sideWindow;
            public BehaviorSubject<Tuple<FSharpList<Keys>, FSharpList<Keys>>> pressedKeys;

            internal void Invoke(object sender, KeyEventArgs e)
            {
                // `ConvertKey` yields an option, and null stands for None. Keys it cannot map
                // never reach the pressed-key state.
                FSharpOption<Keys> key = ConvertKey(e.Key);
                if (key == null)
                {
                    return;
                }
                AddPressedKey(sideWindow, pressedKeys, key.Value);
            }
        }

        internal sealed class KeyPressRecorder
        {
            public BehaviorSubject<Tuple<FSharpList<Keys>, FSharpList<Keys>>> pressedKeys;

            public KeyPressRecorder(BehaviorSubject<Tuple<FSharpList<Keys>, FSharpList<Keys>>> pressedKeys)
            {
                this.pressedKeys = pressedKeys;
            }

            internal void Invoke(object sender, KeyEventArgs e)
            {
                // Releases go through the same conversion as presses, so a key that was ignored on
                // press is also ignored on release.
                FSharpOption<Keys> key = ConvertKey(e.Key);
                if (key == null)
                {
                    return;
                }
                ReleasePressedKey(pressedKeys, key.Value);
            }
        }

        internal sealed class ValidComboEmitter : FSharpFunc<Tuple<FSharpList<Keys>, FSharpList<Keys>>, Unit>
        {
            /// <summary>
            /// Receives the modifiers together with a single non-modifier key.
            /// </summary>
            public Subject<Tuple<FSharpList<Keys>, Keys>> validKeyComboPressed;

            internal ValidComboEmitter(Subject<Tuple<FSharpList<Keys>, Keys>> validKeyComboPressed)
            {
                this.validKeyComboPressed = validKeyComboPressed;
            }

            public override Unit Invoke(Tuple<FSharpList<Keys>, FSharpList<Keys>> tupledArg)
            {
                FSharpList<Keys> modifiers = tupledArg.Item1;
                FSharpList<Keys> keys = tupledArg.Item2;
                // A combo needs at least one modifier and at least one other key. ([Control], [])
                // emits nothing, and ([Control], [A; B]) emits ([Control], A), keeping only the
                // head of the other-keys list.
                if (modifiers.Length > 0 && keys.Length > 0)
                {
                    validKeyComboPressed.OnNext(new Tuple<FSharpList<Keys>, Keys>(modifiers, keys[0]));
                }
                return null;
            }
        }

        internal sealed class AlignmentToggleHandler : FSharpFunc<bool, Unit>
        {
            public SideWindows.SettingsSideWindow sideWindow;

            public override Unit Invoke(bool showOnRight)
            {
                // `showOnRight` true puts the grid at `Left` and false puts it at `Right`. The
                // margin below is set the same way in both cases.
                sideWindow.settingsWindow.alignmentGrid.HorizontalAlignment = showOnRight ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                sideWindow.settingsWindow.Margin = new Thickness(12d, 0d, 12d, 0d);
                return null;
            }
        }

        internal sealed class MouseUpHandlerAdder : FSharpFunc<MouseButtonEventHandler, Unit>
        {
            public Grid grid;

            internal MouseUpHandlerAdder(Grid grid)
            {
                this.grid = grid;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate)
            {
                // Attaches the delegate it is given. `MouseUpHandlerRemover` can only detach it
                // when given that same instance.
                grid.MouseLeftButtonUp += eventDelegate;
                return null;
            }
        }

        internal sealed class MouseUpHandlerRemover : FSharpFunc<MouseButtonEventHandler, Unit>
        {
            public Grid grid;

            internal MouseUpHandlerRemover(Grid grid)
            {
                this.grid = grid;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate)
            {
                // Detaching a delegate that was never attached leaves the event unchanged.
                grid.MouseLeftButtonUp -= eventDelegate;
                return null;
            }
        }

        internal sealed class MouseButtonCallbackAdapter
        {
            public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

            public MouseButtonCallbackAdapter(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(object sender, MouseButtonEventArgs args)
            {
                FSharpFunc<object, MouseButtonEventArgs>.InvokeFast(callback, sender, args);
            }
        }

        internal sealed class MouseButtonHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
        {
            internal MouseButtonHandlerFactory3()
            {
            }

            public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
            {
                // Like `RoutedEventHandlerFactory2`, this makes a new delegate on every call, so
                // the returned value must be kept if it is to be removed later.
                return new MouseButtonEventHandler(new MouseButtonCallbackAdapter(callback).Invoke);
            }
        }

        internal sealed class TaggedClickHandler : FSharpFunc<MouseButtonEventArgs, Unit>
        {
            public Grid grid;
            public FSharpFunc<Unit, Unit> action;

            internal TaggedClickHandler(Grid grid, FSharpFunc<Unit, Unit> action)
            {
                this.grid = grid;
                this.action = action;
            }

            public override Unit Invoke(MouseButtonEventArgs e)
            {
                // Unboxes the flag stored by `ButtonStateVisualizer`. If `Tag` is still null or
                // holds anything but a bool, the cast throws instead of skipping the click.
                if ((bool)grid.Tag)
                {
                    // Only an enabled grid runs the action, and the action's result is returned.
                    return action.Invoke(null);
                }
                return null;
            }
        }

        internal sealed class ButtonStateVisualizer : FSharpFunc<Tuple<bool, UIUtilsCrossPlatform.ButtonState>, Unit>
        {
            public Grid grid;

            internal ButtonStateVisualizer(Grid grid)
            {
                this.grid = grid;
            }

            public override Unit Invoke(Tuple<bool, UIUtilsCrossPlatform.ButtonState> tupledArg)
            {
                bool enabled = tupledArg.Item1;
                UIUtilsCrossPlatform.ButtonState state = tupledArg.Item2;
                // Stored as the click gate read by `TaggedClickHandler`, so enabling or disabling
                // the button also blocks clicks.
                grid.Tag = enabled;
                SolidColorBrush background;
                // When enabled, `Hover` gives magenta, `MouseDown` gives gray and any other state
                // gives cyan. When disabled, the background is gray whatever the state.
                if (enabled)
                {
                    switch (state.Tag)
                    {
                        case UIUtilsCrossPlatform.ButtonState.Tags.Hover:
                            background = UIUtilsWPF.colToBrush.Invoke(UIUtilsWPF.UIColors.magenta);
                            break;
                        case UIUtilsCrossPlatform.ButtonState.Tags.MouseDown:
                            background = UIUtilsWPF.colToBrush.Invoke(UIUtilsWPF.UIColors.gray);
                            break;
                        default:
                            background = UIUtilsWPF.colToBrush.Invoke(UIUtilsWPF.UIColors.cyan);
                            break;
                    }
                }
                else
                {
                    background = UIUtilsWPF.colToBrush.Invoke(UIUtilsWPF.UIColors.gray);
                }
                grid.Background = background;
                // Assumes the grid's first child is its `TextBlock` label. Any other first child,
                // or an empty grid, throws here.
                TextBlock label = (TextBlock)grid.Children[0];
                // Text turns dark gray and the cursor turns to an arrow when disabled, so a
                // disabled button also looks inert.
                label.Foreground = new SolidColorBrush(enabled ? Colors.Black : Colors.DarkGray);
                grid.Cursor = enabled ? Cursors.Hand : Cursors.Arrow;
                return null;
            }
        }

        internal sealed class SecondItemSelector : FSharpFunc<Tuple<bool, Keys>, Keys>
        {
            internal SecondItemSelector()
            {
            }

            /// <summary>
            /// Takes the key from a (flag, key) pair.
            /// </summary>
            public override Keys Invoke(Tuple<bool, Keys> tupledArg)
            {
                return tupledArg.Item2;
            }
        }

        internal sealed class FirstItemSelector : FSharpFunc<Tuple<bool, Keys>, bool>
        {
            internal FirstItemSelector()
            {
            }

            /// <summary>
            /// Takes the flag from a (flag, key) pair, for example for filtering such pairs.
            /// </summary>
            public override bool Invoke(Tuple<bool, Keys> tupledArg)
            {
                return tupledArg.Item1;
            }
        }

        internal sealed class HotKeyValidator : FSharpFunc<Keys, bool>
        {
            public SideWindows.SettingsSideWindow sideWindow;

            internal HotKeyValidator(SideWindows.SettingsSideWindow sideWindow)
            {
                this.sideWindow = sideWindow;
            }

            public override bool Invoke(Keys key)
            {
                // Defers entirely to the side window's own hot-key rule.
                return sideWindow.isValidHotKey(key);
            }
        }

        internal sealed class KeyNotEqualsPredicate : FSharpFunc<Keys, bool>
        {
            public Keys key;

            internal KeyNotEqualsPredicate(Keys key)
            {
                this.key = key;
            }

            /// <summary>
            /// Used as a filter, this keeps every key except the captured one. With key A,
            /// [Control; A] becomes [Control].
            /// </summary>
            public override bool Invoke(Keys other)
            {
                return key != other;
            }
        }

        internal sealed class KeyEqualsPredicate : FSharpFunc<Keys, bool>
        {
            public Keys key;

            internal KeyEqualsPredicate(Keys key)
            {
                this.key = key;
            }

            /// <summary>
            /// The inverse test: with key A, filtering [Control; A] leaves [A], so it can check
            /// whether a key is already in a list.
            /// </summary>
            public override bool Invoke(Keys other)
            {
                return key == other;
            }
        }
    }
}
