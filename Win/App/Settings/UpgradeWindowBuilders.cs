/*
 * Builds and animates an upgrade window: an icon carousel, an activation-code entry box, the
 * activation request and its animated success or failure result, plus callback objects that
 * restyle or relabel the window's controls. ActivationInitializer wires the code box and buttons;
 * the activate button runs StartActivation, which parses the code, plays ResetEnterCodeAnimations,
 * awaits the view model's Activate call, waits two seconds, then hands the result to
 * ShowActivationResult and AnimateActivationResult. Carousel images and CarouselNextHandler all
 * publish to owner.carouselIndex, which BuildCarousel subscribes to for scrolling. The FSharpFunc
 * subclasses carry public fields that must be filled in before Invoke runs, and they reach
 * controls through owner.upgradeWindow.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using SideWindows;
using static ViewModel;

namespace App.Settings
{
    /// <summary>
    /// Stateless helpers plus callback classes; every piece of state they touch lives on the
    /// UpgradeSideWindow passed in or in the subjects handed to them.
    /// </summary>
    internal static class UpgradeWindowBuilders
    {
        /// <summary>
        /// Turns a millisecond count into a WPF Duration, so Millis(400) is a 0.4 second animation
        /// and Millis(0) makes an animation jump straight to its end value.
        /// </summary>
        private static Duration Millis(int milliseconds)
        {
            return new Duration(new TimeSpan(0, 0, 0, 0, milliseconds));
        }

        /// <summary>
        /// Copies chars onto acum in reverse order, putting a dash in front of a character whenever
        /// that character would land on output position 4, 9, 14 and so on; the caller must reverse
        /// the result. Tracing "ABCDE" from index 0: A to D take positions 0 to 3, then E at index
        /// 4 gives (4+1)%5 == 0, so '-' then 'E' are pushed, and reversing yields "ABCD-E".
        /// </summary>
        internal static FSharpList<char> InsertDashes(FSharpList<char> chars, int index, FSharpList<char> acum)
        {
            // An F# list's TailOrNull is null only for the empty list, so the loop runs once per
            // element and an empty input returns acum unchanged.
            while (chars.TailOrNull != null)
            {
                char c = chars.HeadOrDefault;
                FSharpList<char> rest = chars.TailOrNull;
                // A character that is already a dash on a dash position is kept as a single
                // character instead of getting a second dash.
                if ((index + 1) % 5 == 0 && c != '-')
                {
                    acum = FSharpList<char>.Cons(c, FSharpList<char>.Cons('-', acum));
                    // Adding 2 counts both the dash and the character, so index always equals the
                    // number of characters already emitted.
                    index += 2;
                }
                else
                {
                    acum = FSharpList<char>.Cons(c, acum);
                    index += 1;
                }
                chars = rest;
            }
            // Still reversed, because Cons prepends each new character.
            return acum;
        }

        /// <summary>
        /// Adds one 30x30 image to the carousel canvas at x = index * 32, so each slot is the image
        /// plus a 2 px gap. index counts over the repeated list, so a click reduces it with index %
        /// items.Length before publishing to owner.carouselIndex; with 4 items, a click on slot 6
        /// selects item 2.
        /// </summary>
        internal static void AddCarouselItem(UpgradeSideWindow owner, IObservable<bool> useHighRes, FSharpList<CaroselItem> items, bool primary, Canvas canvas, int index, CaroselItem item)
        {
            Image image = new Image
            {
                Width = 30.0,
                Height = 30.0
            };
            image.SetValue(Canvas.LeftProperty, index * 32.0);
            image.MouseLeftButtonUp += (sender, e) => owner.carouselIndex.OnNext(index % items.Length);
            // Only non-primary carousels show a hand cursor, matching the fact that only they
            // react to hover state below.
            if (!primary)
            {
                image.Cursor = Cursors.Hand;
            }
            // Observable of the image's Normal, Hover or MouseDown state; it is combined with
            // useHighRes so a change in either stream re-picks the bitmap.
            BehaviorSubject<UIUtilsCrossPlatform.ButtonState> buttonState = UIUtilsWPF.UIElementToButtonsStateObv(image);
            UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<Tuple<bool, UIUtilsCrossPlatform.ButtonState>, Unit>.FromConverter(tupledArg =>
            {
                bool highRes = tupledArg.Item1;
                UIUtilsCrossPlatform.ButtonState state = tupledArg.Item2;
                // Each bitmap field is a pair: Item1 is used when useHighRes is true and Item2
                // otherwise.
                Func<Tuple<BitmapSource, BitmapSource>, BitmapSource> pick;
                if (highRes)
                {
                    pick = pair => pair.Item1;
                }
                else
                {
                    pick = pair => pair.Item2;
                }
                // The primary carousel always shows item.adq and ignores the button state; the
                // other carousel shows adp when Normal, adr when Hover, and ads for any other
                // state.
                if (primary)
                {
                    image.Source = pick(item.adq);
                }
                else if (state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Normal)
                {
                    image.Source = pick(item.adp);
                }
                else if (state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Hover)
                {
                    image.Source = pick(item.adr);
                }
                else
                {
                    image.Source = pick(item.ads);
                }
                return null;
            }), global::FSharp.Control.Reactive.ObservableModule.combineLatest(useHighRes, (IObservable<UIUtilsCrossPlatform.ButtonState>)buttonState));
            canvas.Children.Add(image);
        }

        /// <summary>
        /// Colors a button grid from its pointer state: magenta on hover, gray while pressed, cyan
        /// otherwise.
        /// </summary>
        internal static void SubscribeButtonGridState(Grid grid)
        {
            UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>.FromConverter(state =>
            {
                grid.Background = UIUtilsWPF.colToBrush.Invoke(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Hover ? UIUtilsWPF.UIColors.magenta : state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.MouseDown ? UIUtilsWPF.UIColors.gray : UIUtilsWPF.UIColors.cyan);
                return null;
            }), (IObservable<UIUtilsCrossPlatform.ButtonState>)UIUtilsWPF.UIElementToButtonsStateObv(grid));
        }

        /// <summary>
        /// Slides the error panel up from 24 px below its place while fading it in over 400 ms.
        /// </summary>
        internal static void AnimateErrorIn(UpgradeSideWindow owner)
        {
            ExponentialEase ease = new ExponentialEase
            {
                Exponent = 7.0,
                EasingMode = EasingMode.EaseOut
            };
            UpgradeWindow window = owner.upgradeWindow;
            // Replaces whatever RenderTransform the error grid had with a fresh
            // TranslateTransform, so the cast on the next line always succeeds.
            window.errorContainerGrid.RenderTransform = new TranslateTransform();
            TranslateTransform translate = (TranslateTransform)window.errorContainerGrid.RenderTransform;
            translate.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(24.0, 0.0, Millis(400))
            {
                EasingFunction = ease
            });
            window.errorContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.0, 1.0, Millis(400)));
        }

        /// <summary>
        /// Plays the swap back from the result view to code entry: the entry panel grows from 0.1
        /// to full size and fades in, while the result panel and the error panel grow tenfold and
        /// fade out, all over 400 ms. Each cast requires that element's RenderTransform to already
        /// be a ScaleTransform.
        /// </summary>
        internal static void AnimateEnterCodeSwap(UpgradeSideWindow owner)
        {
            ExponentialEase ease = new ExponentialEase
            {
                Exponent = 7.0,
                EasingMode = EasingMode.EaseOut
            };
            UpgradeWindow window = owner.upgradeWindow;
            ScaleTransform scale = (ScaleTransform)window.EnterCodeContainerGrid.RenderTransform;
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(0.1, 1.0, Millis(400)) { EasingFunction = ease });
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(0.1, 1.0, Millis(400)) { EasingFunction = ease });
            window.EnterCodeContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.0, 1.0, Millis(400)) { EasingFunction = ease });

            scale = (ScaleTransform)window.acivationResultContainerGrid.RenderTransform;
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(1.0, 10.0, Millis(400)) { EasingFunction = ease });
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(1.0, 10.0, Millis(400)) { EasingFunction = ease });
            window.acivationResultContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(1.0, 0.0, Millis(400)) { EasingFunction = ease });

            // The error panel scales around (160, -60), a point above the panel, so it appears to
            // fly out upward as it grows.
            ScaleTransform errorScale = (ScaleTransform)window.errorContainerGrid.RenderTransform;
            errorScale.CenterX = 160.0;
            errorScale.CenterY = -60.0;
            errorScale.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(1.0, 10.0, Millis(400)));
            errorScale.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(1.0, 10.0, Millis(400)));
            window.errorContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(1.0, 0.0, Millis(400)));

            // Slides the activate-button slider grid from a top margin of -52 back to 0, the
            // reverse of the instant jump in AnimateActivationResult's failure path.
            window.acivateButtonSliderGrid.BeginAnimation(FrameworkElement.MarginProperty, new ThicknessAnimation(new Thickness(0.0, -52.0, 0.0, 0.0), new Thickness(), Millis(400))
            {
                EasingFunction = ease
            });
        }

        /// <summary>
        /// Replaces the spinner with the result panel and publishes Success or Failure to
        /// activationBoxState. On success the spinner shrinks to 0.1 with easing and the result
        /// panel zooms down from 10x to 1x; on failure the spinner blows up to 10x linearly (null
        /// easing) and the result panel grows from 0.1x to 1x.
        /// </summary>
        internal static void AnimateActivationResult(UpgradeSideWindow owner, BehaviorSubject<ActivationResultState> activationBoxState, bool success)
        {
            ExponentialEase ease = new ExponentialEase
            {
                Exponent = 7.0,
                EasingMode = EasingMode.EaseOut
            };
            UpgradeWindow window = owner.upgradeWindow;
            ScaleTransform scale = (ScaleTransform)window.spinnerCanvas.RenderTransform;
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(1.0, success ? 0.1 : 10.0, Millis(400)) { EasingFunction = success ? ease : null });
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(1.0, success ? 0.1 : 10.0, Millis(400)) { EasingFunction = success ? ease : null });
            window.spinnerCanvas.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(1.0, 0.0, Millis(400)) { EasingFunction = ease });

            // Publishing the state before the result panel animates in lets subscribers of
            // activationBoxState set its text and color before it becomes visible.
            activationBoxState.OnNext(success ? ActivationResultState.Success : ActivationResultState.Failure);

            scale = (ScaleTransform)window.acivationResultContainerGrid.RenderTransform;
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(success ? 10.0 : 0.1, 1.0, Millis(400)) { EasingFunction = ease });
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(success ? 10.0 : 0.1, 1.0, Millis(400)) { EasingFunction = ease });
            window.acivationResultContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.0, 1.0, Millis(400)) { EasingFunction = ease });

            // Success reveals the details panel, sliding 100 px up and fading in over 1 s after a
            // 600 ms delay, then fades in the social panel at 1400 ms, so it starts just as the
            // details finish; the method returns early so none of the failure animations run.
            if (success)
            {
                TranslateTransform details = (TranslateTransform)window.activationDetailsContainerGrid.RenderTransform;
                details.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(100.0, 0.0, Millis(1000))
                {
                    BeginTime = TimeSpan.FromMilliseconds(600.0),
                    EasingFunction = ease
                });
                window.activationDetailsContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.0, 1.0, Millis(1000))
                {
                    BeginTime = TimeSpan.FromMilliseconds(600.0)
                });
                window.socialMediaContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.0, 1.0, Millis(1000))
                {
                    BeginTime = TimeSpan.FromMilliseconds(1400.0)
                });
                return;
            }

            // A new ScaleTransform is installed here because AnimateErrorIn may have left a
            // TranslateTransform on the error grid.
            window.errorContainerGrid.RenderTransform = new ScaleTransform();
            ScaleTransform errorScale = (ScaleTransform)window.errorContainerGrid.RenderTransform;
            errorScale.CenterX = 160.0;
            errorScale.CenterY = -60.0;
            // The 80 ms BeginTime staggers the error panel just behind the result panel, and the
            // activate button follows at 160 ms.
            errorScale.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(0.1, 1.0, Millis(400))
            {
                BeginTime = TimeSpan.FromMilliseconds(80.0),
                EasingFunction = ease
            });
            errorScale.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(0.1, 1.0, Millis(400))
            {
                BeginTime = TimeSpan.FromMilliseconds(80.0),
                EasingFunction = ease
            });
            window.errorContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.0, 1.0, Millis(400))
            {
                BeginTime = TimeSpan.FromMilliseconds(80.0)
            });

            TranslateTransform activateButton = (TranslateTransform)window.activateButtonContainerGrid.RenderTransform;
            activateButton.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(100.0, 0.0, Millis(400))
            {
                BeginTime = TimeSpan.FromMilliseconds(160.0),
                EasingFunction = ease
            });
            // A 0 ms duration moves the slider grid to a -52 top margin at once;
            // AnimateEnterCodeSwap later animates it back to 0.
            window.acivateButtonSliderGrid.BeginAnimation(FrameworkElement.MarginProperty, new ThicknessAnimation(new Thickness(), new Thickness(0.0, -52.0, 0.0, 0.0), Millis(0)));
        }

        /// <summary>
        /// Resets the entry view into the waiting state before a request. Each property first has
        /// its animation cleared with BeginAnimation(null) and its base value set, because a held
        /// animation would otherwise override the local value; the To-only animations that follow
        /// then start from that known base.
        /// </summary>
        internal static void ResetEnterCodeAnimations(UpgradeSideWindow owner)
        {
            ExponentialEase ease = new ExponentialEase
            {
                Exponent = 7.0
            };
            UpgradeWindow window = owner.upgradeWindow;
            // The entry panel is forced back to full scale and then shrinks to 0.1 and fades out
            // over 400 ms.
            ScaleTransform scale = (ScaleTransform)window.EnterCodeContainerGrid.RenderTransform;
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, null);
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, null);
            window.EnterCodeContainerGrid.BeginAnimation(UIElement.OpacityProperty, null);
            scale.ScaleX = 1.0;
            scale.ScaleY = 1.0;
            // This sets the opacity of the whole window rather than of the entry panel.
            window.Opacity = 1.0;
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(0.1, Millis(400)) { EasingFunction = ease });
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(0.1, Millis(400)) { EasingFunction = ease });
            window.EnterCodeContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0.0, Millis(400)) { EasingFunction = ease });

            // The spinner is made fully opaque at once, then zooms in from 10x to 1x so it appears
            // to drop into place.
            window.spinnerCanvas.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(1.0, Millis(0)));
            scale = (ScaleTransform)window.spinnerCanvas.RenderTransform;
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, null);
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, null);
            scale.ScaleX = 10.0;
            scale.ScaleY = 10.0;
            scale.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(1.0, Millis(400)) { EasingFunction = ease });
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(1.0, Millis(400)) { EasingFunction = ease });

            // The activate button container starts at Y = 0 and slides 100 px down, out of the
            // way, while the request runs.
            TranslateTransform activateButton = (TranslateTransform)window.activateButtonContainerGrid.RenderTransform;
            activateButton.BeginAnimation(TranslateTransform.YProperty, null);
            activateButton.Y = 0.0;
            activateButton.BeginAnimation(TranslateTransform.YProperty, new DoubleAnimation(100.0, Millis(400)) { EasingFunction = ease });

            // Hides any earlier error at once; an animation with a 0 ms duration still holds its
            // end value.
            window.errorContainerGrid.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(1.0, 0.0, Millis(0)));
        }

        /// <summary>
        /// Reads the text box and returns Some of six 16-bit values when the text is exactly six
        /// dash-separated groups of four hex digits, such as "0123-4567-89AB-CDEF-0000-FFFF";
        /// otherwise it returns null, which is F#'s None.
        /// </summary>
        internal static FSharpOption<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>> ParseActivationCode(UpgradeSideWindow owner)
        {
            string[] parts = owner.upgradeWindow.activationCodeTextBlock.Text.Split('-');
            // A group passes only when it has length 4 and IsHexShort accepts it; a group of any
            // other length, empty ones from leading, trailing or doubled dashes included, rejects
            // the whole code.
            if (parts.Length == 6 && !parts.Any(part => part.Length == 4 ? !IsHexShort(part) : true))
            {
                ushort[] values = new ushort[parts.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    // Parsed as unsigned, so "FFFF" becomes 65535; IsHexShort's signed parse
                    // accepts the same text as -1.
                    values[i] = Convert.ToUInt16(parts[i], 16);
                }
                return FSharpOption<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>>.Some(new Tuple<ushort, ushort, ushort, ushort, ushort, ushort>(values[0], values[1], values[2], values[3], values[4], values[5]));
            }
            return null;
        }

        /// <summary>
        /// Keeps only the characters IsHexShort accepts one at a time, then regroups them with
        /// dashes at positions 4, 9, 14 and so on. For example "abcd1234x" becomes "abcd-1234": the
        /// 'x' is dropped and a dash goes in before the fifth kept character.
        /// </summary>
        public static string FormatActivationCode(string str)
        {
            FSharpList<char> acum = ArrayModule.ToList(ArrayModule.Filter(FSharpFunc<char, bool>.FromConverter(x => IsHexShort(new string(new[]
            {
                x
            }))), str.ToCharArray()));
            return new string(
                ListModule.ToArray(
                    ListModule.Reverse(
                        InsertDashes(acum, 0, FSharpList<char>.Empty))));
        }

        /// <summary>
        /// Checks only that positions 4, 9, 14 and so on hold dashes, without looking at the other
        /// characters; "ABCD-E" passes and "ABCDE" fails, and any string of four characters or
        /// fewer passes.
        /// </summary>
        public static bool IsValidActivationCode(string str)
        {
            for (int i = 4; i <= str.Length - 1; i += 5)
            {
                if (str[i] != '-')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reports whether Convert.ToInt16 can read the string in base 16, turning any exception
        /// into false; four hex digits fit, and a fifth digit overflows the 16-bit range and fails.
        /// </summary>
        public static bool IsHexShort(string str)
        {
            try
            {
                Convert.ToInt16(str, 16);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string GetVideoPath(bool useHighRes, string fileName)
        {
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "video", string.Format("{0}{1}.mp4", fileName, useHighRes ? "@x2" : ""));
        }

        /// <summary>
        /// Builds a horizontally scrolling strip of carousel images and animates it whenever
        /// owner.carouselIndex publishes a new index. A primary carousel centers on the selected
        /// item; the other one shows the item after it.
        /// </summary>
        internal static Canvas BuildCarousel(UpgradeSideWindow owner, IObservable<bool> useHighRes, FSharpList<CaroselItem> items, bool primary)
        {
            Canvas canvas = new Canvas();
            // The items are laid out three times in a row, so the strip can scroll forward past
            // the last item into an identical copy instead of rewinding.
            FSharpList<CaroselItem> repeated = ListModule.Append(items, ListModule.Append(items, items));
            int index = 0;
            foreach (CaroselItem item in repeated)
            {
                AddCarouselItem(owner, useHighRes, items, primary, canvas, index, item);
                index++;
            }
            TranslateTransform translateTransform = new TranslateTransform();
            canvas.RenderTransform = translateTransform;
            // Captured by the subscription below and updated after each animation; it is the item
            // index, within 0 to items.Length - 1, that the strip currently shows.
            int currentIndex = 0;
            UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<int, Unit>.FromConverter(selected =>
            {
                // The non-primary carousel runs one item ahead, wrapping: with 4 items, selecting
                // 3 targets 0.
                int target = primary ? selected : (selected + 1) % items.Length;
                int steps = target - currentIndex;
                // Backward or out-of-range moves become forward moves. With 4 items, currentIndex
                // 3 and target 0, steps becomes 0 + 4 - 3 = 1, so the strip animates from -96 to
                // -128, onto the first image of the second copy.
                if (steps >= items.Length || steps <= -1)
                {
                    steps = target + items.Length - currentIndex;
                }
                int end = currentIndex + steps;
                // A negative end would shift both ends by one full copy so the animation stays
                // within the repeated images.
                Tuple<int, int> tuple = end >= 0 ? new Tuple<int, int>(currentIndex, end) : new Tuple<int, int>(currentIndex + items.Length, end + items.Length);
                // Every slot is 32 px wide, so the strip's X offset is -32 times the slot index,
                // eased over 400 ms.
                DoubleAnimation doubleAnimation = new DoubleAnimation(tuple.Item1 * -32.0, tuple.Item2 * -32.0, Millis(400))
                {
                    EasingFunction = new ExponentialEase
                    {
                        Exponent = 6.0
                    }
                };
                translateTransform.BeginAnimation(TranslateTransform.XProperty, doubleAnimation);
                // Only the wrapped target is stored, so the next animation starts from the first
                // copy; that slot shows the same image as the one just scrolled to, so the jump
                // back is not visible.
                currentIndex = target;
                return null;
            }), owner.carouselIndex);
            return canvas;
        }

        /// <summary>
        /// Creates one 24x24 magenta dot at canvas position (76, 20) that circles forever, one turn
        /// every 600 ms. The pivot (12, 77) in the dot's own coordinates is horizontally centered
        /// and 65 px below the dot's center, so the orbit radius is 65 px; angleOffset staggers
        /// several dots around the same circle.
        /// </summary>
        internal static Ellipse CreateSpinnerDot(double angleOffset)
        {
            RotateTransform rotation = new RotateTransform(0.0, 12.0, 75.0 + 12.0 - 10.0);
            Ellipse ellipse = new Ellipse
            {
                Fill = UIUtilsWPF.colToBrush.Invoke(UIUtilsWPF.UIColors.magenta),
                Width = 24.0,
                Height = 24.0,
                RenderTransform = rotation
            };
            ellipse.SetValue(Canvas.LeftProperty, 76.0);
            ellipse.SetValue(Canvas.TopProperty, 10.0 + 10.0);
            rotation.BeginAnimation(RotateTransform.AngleProperty, new DoubleAnimation(0.0 + angleOffset, 360.0 + angleOffset, Millis(600))
            {
                RepeatBehavior = RepeatBehavior.Forever
            });
            return ellipse;
        }

        /// <summary>
        /// Returns an opacity-style animation to value that takes 200 ms when animate is true and
        /// applies instantly when false; with no From set, it starts from the current value.
        /// </summary>
        internal static DoubleAnimation CreateFadeAnimation(bool animate, double value)
        {
            return new DoubleAnimation(value, Millis(animate ? 200 : 0))
            {
                EasingFunction = new ExponentialEase
                {
                    Exponent = 3.0
                }
            };
        }

        /// <summary>
        /// Handles a click on the activate button. An unparsable code only plays the error
        /// animation; a valid one starts an async flow that resets the entry animations, calls
        /// viewModel.Activate, waits 2 seconds after the reply, then shows the result.
        /// </summary>
        private static void StartActivation(UpgradeSideWindow owner, UpgradeViewModel viewModel, BehaviorSubject<ActivationResultState> activationBoxState, BehaviorSubject<FSharpList<Tuple<Lang, string>>> errorString, BehaviorSubject<FSharpList<Tuple<Lang, string>>> licenceString)
        {
            FSharpOption<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>> code = ParseActivationCode(owner);
            if (code == null)
            {
                AnimateErrorIn(owner);
                return;
            }
            Tuple<ushort, ushort, ushort, ushort, ushort, ushort> value = code.Value;
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // Delay defers the whole body until the workflow starts, so nothing below runs at
            // construction time.
            FSharpAsync<Unit> activation = builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
            {
                // Every UI change inside the workflow goes through the window's Dispatcher, which
                // runs it on the window's UI thread whichever thread the async continuation is on.
                owner.upgradeWindow.Dispatcher.Invoke(new Action(() => ResetEnterCodeAnimations(owner)));
                FSharpAsync<ActivationResult> request = viewModel.Activate.Value.Invoke(value);
                return builder.Bind(request, FSharpFunc<ActivationResult, FSharpAsync<Unit>>.FromConverter(result =>
                    builder.Bind(FSharpAsync.Sleep(2000), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(slept =>
                    {
                        // The 2000 ms sleep lies between the reply and the display, so the spinner
                        // always stays up at least two seconds longer than the request takes.
                        owner.upgradeWindow.Dispatcher.Invoke(new Action(() => ShowActivationResult(owner, activationBoxState, errorString, licenceString, result)));
                        return builder.Zero();
                    }))));
            }));
            // StartImmediate runs the workflow synchronously on the calling UI thread until its
            // first asynchronous wait.
            FSharpAsync.StartImmediate(activation, null);
        }

        /// <summary>
        /// Turns an ActivationResult into window state. A failure picks an error message by reason
        /// tag and plays the failure animation; a success picks a licence label by licence type,
        /// fills in the licensee name and plays the success animation.
        /// </summary>
        private static void ShowActivationResult(UpgradeSideWindow owner, BehaviorSubject<ActivationResultState> activationBoxState, BehaviorSubject<FSharpList<Tuple<Lang, string>>> errorString, BehaviorSubject<FSharpList<Tuple<Lang, string>>> licenceString, ActivationResult result)
        {
            ActivationResult.Failure failure = result as ActivationResult.Failure;
            if (failure != null)
            {
                ActivationFailure reason = failure.Item;
                FSharpList<Tuple<Lang, string>> message;
                // Tags 0, 1 and 3 have their own messages; tag 2 and any other tag fall through to
                // the invalid-code message.
                switch (reason.Tag)
                {
                    case 0:
                        message = UIStrings.Strings.upgrade_activationfailederror_networkerror;
                        break;
                    case 1:
                        message = UIStrings.Strings.upgrade_activationfailederror_responsecouldnotbeparsed;
                        break;
                    case 3:
                        message = UIStrings.Strings.upgrade_activationfailederror_toomanydevices;
                        break;
                    default:
                        message = UIStrings.Strings.upgrade_activationfailederror_invalidactivationcode;
                        break;
                }
                errorString.OnNext(message);
                owner.upgradeWindow.Dispatcher.Invoke(new Action(() => AnimateActivationResult(owner, activationBoxState, false)));
                return;
            }
            // Any result that is not a Failure is treated as a Success here; the cast throws if
            // some other case appears.
            LicenceInfo licence = ((ActivationResult.Success)result).Item;
            FSharpList<Tuple<Lang, string>> licenceText;
            // Tag 1 maps to the academic label and tag 2 to the business label; every other tag, 0
            // included, shows the personal licence.
            switch (licence.licenceType.Tag)
            {
                case 1:
                    licenceText = UIStrings.Strings.about_acedemiclicence;
                    break;
                case 2:
                    licenceText = UIStrings.Strings.about_businesslicence;
                    break;
                default:
                    licenceText = UIStrings.Strings.about_personallicence;
                    break;
            }
            licenceString.OnNext(licenceText);
            owner.upgradeWindow.licenceeNameTextBlock.Text = licence.licenceeName;
            owner.upgradeWindow.Dispatcher.Invoke(new Action(() => AnimateActivationResult(owner, activationBoxState, true)));
        }

        /// <summary>
        /// Callback taking a language and an item index; it shows that carousel item's name (adn)
        /// and description (ado) in the chosen language. Indexing an F# list walks it from the head
        /// and throws if the index is outside the list.
        /// </summary>
        internal sealed class ToolTextUpdater : FSharpFunc<Tuple<Lang, int>, Unit>
        {
            public UpgradeSideWindow owner;
            public FSharpList<CaroselItem> items;

            public override Unit Invoke(Tuple<Lang, int> tupledArg)
            {
                Lang language = tupledArg.Item1;
                CaroselItem item = items[tupledArg.Item2];
                owner.upgradeWindow.toolNameTextBlock.Text = UIStrings.getString(language, item.adn);
                owner.upgradeWindow.toolDescriptionTextBlock.Text = UIStrings.getString(language, item.ado);
                return null;
            }
        }

        /// <summary>
        /// Callback taking (show, (useHighRes, index)). It points the video element at the selected
        /// item's clip, or at the shared "text" clip when that file is missing, and clears the
        /// source when show is false. The element is hidden at once and shown again 200 ms later.
        /// </summary>
        internal sealed class VideoSourceUpdater : FSharpFunc<Tuple<bool, Tuple<bool, int>>, Unit>
        {
            public UpgradeSideWindow owner;
            public FSharpList<CaroselItem> items;

            public override Unit Invoke(Tuple<bool, Tuple<bool, int>> tupledArg)
            {
                bool show = tupledArg.Item1;
                bool useHighRes = tupledArg.Item2.Item1;
                CaroselItem caroselItem = items[tupledArg.Item2.Item2];
                MediaElement video = owner.upgradeWindow.textToolVideo;
                // Existence is checked for the exact variant requested, so a missing "@x2" file
                // switches to the "text" clip rather than to the lower-resolution copy of the same
                // item.
                if (System.IO.File.Exists(GetVideoPath(useHighRes, caroselItem.adm)))
                {
                    video.Source = show ? new Uri(GetVideoPath(useHighRes, caroselItem.adm)) : null;
                }
                else
                {
                    video.Source = show ? new Uri(GetVideoPath(useHighRes, "text")) : null;
                }
                // Opacity is dropped to 0 before the delayed reveal, so a frame from the previous
                // source is not briefly shown.
                video.Opacity = 0.0;
                FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                FSharpAsync<Unit> reveal = builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
                    builder.Bind(FSharpAsync.Sleep(200), FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(slept =>
                    {
                        owner.upgradeWindow.Dispatcher.Invoke(new Action(() => owner.upgradeWindow.textToolVideo.Opacity = 1.0));
                        return builder.Zero();
                    }))));
                // Async.Start runs the delay on the thread pool, which is why the opacity change
                // is marshalled back through the Dispatcher.
                FSharpAsync.Start(reveal, null);
                return null;
            }
        }

        /// <summary>
        /// Advances the carousel by one item, wrapping at the end: with 5 items, index 4 becomes 0.
        /// It reads the current index from the BehaviorSubject's Value.
        /// </summary>
        internal sealed class CarouselNextHandler : FSharpFunc<RoutedEventArgs, Unit>
        {
            public UpgradeSideWindow owner;
            public FSharpList<CaroselItem> items;

            public override Unit Invoke(RoutedEventArgs args)
            {
                owner.carouselIndex.OnNext((owner.carouselIndex.Value + 1) % items.Length);
                return null;
            }
        }

        /// <summary>
        /// Lays out content for the side the window opens on: when showOnRight is true the
        /// alignment grid hugs the left edge, otherwise the right edge, and the window always gets
        /// 12 px horizontal margins. The chosen side is written to the trace log.
        /// </summary>
        internal sealed class AlignmentHandler : FSharpFunc<bool, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(bool showOnRight)
            {
                Trace.TraceInformation("aboutWindow canFitRight: " + (showOnRight ? "true" : "false"));
                owner.upgradeWindow.alignmentGrid.HorizontalAlignment = showOnRight ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                owner.upgradeWindow.Margin = new Thickness(12.0, 0.0, 12.0, 0.0);
                return null;
            }
        }

        /// <summary>
        /// Colors the buy-now button green when Normal, magenta on hover, and gray for any other
        /// state, pressed included.
        /// </summary>
        internal sealed class BuyNowColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
            {
                owner.upgradeWindow.buyNowButtonGrid.Background = UIUtilsWPF.colToBrush.Invoke(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Normal ? UIUtilsWPF.UIColors.green : state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Hover ? UIUtilsWPF.UIColors.magenta : UIUtilsWPF.UIColors.gray);
                return null;
            }
        }

        /// <summary>
        /// Opens the payment page link through UIUtilsWPF.openUrl; the event arguments are not
        /// used.
        /// </summary>
        internal sealed class PaymentPageOpener : FSharpFunc<MouseButtonEventArgs, Unit>
        {
            public override Unit Invoke(MouseButtonEventArgs args)
            {
                UIUtilsWPF.openUrl("https://www.vendor.example/payment?ref=app");
                return null;
            }
        }

        /// <summary>
        /// Colors the "click for more info" text cyan when Normal, magenta on hover, and gray
        /// otherwise.
        /// </summary>
        internal sealed class ClickMoreInfoColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
            {
                owner.upgradeWindow.clickForMoreInfoTextBlock.Foreground = UIUtilsWPF.colToBrush.Invoke(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Normal ? UIUtilsWPF.UIColors.cyan : state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Hover ? UIUtilsWPF.UIColors.magenta : UIUtilsWPF.UIColors.gray);
                return null;
            }
        }

        /// <summary>
        /// Opens the pro page link through UIUtilsWPF.openUrl, ignoring the event arguments.
        /// </summary>
        internal sealed class ProPageOpener : FSharpFunc<MouseButtonEventArgs, Unit>
        {
            public override Unit Invoke(MouseButtonEventArgs args)
            {
                UIUtilsWPF.openUrl("https://www.vendor.example/pro?ref=app");
                return null;
            }
        }

        /// <summary>
        /// Colors the enter-activation-code link cyan when Normal, magenta on hover, and gray
        /// otherwise.
        /// </summary>
        internal sealed class EnterCodeColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
            {
                owner.upgradeWindow.enterActivationCodeButtonTextBlock.Foreground = UIUtilsWPF.colToBrush.Invoke(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Normal ? UIUtilsWPF.UIColors.cyan : state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Hover ? UIUtilsWPF.UIColors.magenta : UIUtilsWPF.UIColors.gray);
                return null;
            }
        }

        /// <summary>
        /// Callback receiving getStr, which resolves a per-language string list to the text for the
        /// current language; each call relabels every translatable text block of the window.
        /// </summary>
        internal sealed class LocalizedTextUpdater : FSharpFunc<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(FSharpFunc<FSharpList<Tuple<Lang, string>>, string> getStr)
            {
                UpgradeWindow window = owner.upgradeWindow;
                window.headerTextBlock.Text = getStr.Invoke(UIStrings.Strings.menu_upgrade);
                window.enterYourActivationCodeTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_enteryouractivationcode);
                window.activateButtonTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_activate);
                window.cancelButtonTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_cancel);
                window.tryAgainButtonTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_tryagain);
                window.keepUpToDateTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_keepuptodate);
                window.licencedToTextBlock.Text = getStr.Invoke(UIStrings.Strings.about_licencedto);
                window.expandedToolkitTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_expandedtoolkit);
                // The button and the heading above the code box both use the "enter your
                // activation code" string.
                window.enterActivationCodeButtonTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_enteryouractivationcode);
                window.buyNowButtonTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_buynow);
                window.clickForMoreInfoTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_clickhereformoreinfo);
                return null;
            }
        }

        /// <summary>
        /// Sizes two text groups by Lang tag: the expanded-toolkit text is 10 pt for tag 5, 12 for
        /// tags 3, 4 and 8, 14 for tags 6 and 9, and 18 otherwise.
        /// </summary>
        internal sealed class FontSizeUpdater : FSharpFunc<Lang, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(Lang language)
            {
                int tag = language.Tag;
                UpgradeWindow window = owner.upgradeWindow;
                window.expandedToolkitTextBlock.FontSize = tag == 5 ? 10.0 : (tag == 3 || tag == 4 || tag == 8) ? 12.0 : (tag == 6 || tag == 9) ? 14.0 : 18.0;
                // Both activation-code labels share one size: 16 for tags 1, 3, 4 and 8, and 18
                // for every other tag.
                double codeFontSize = (tag == 1 || tag == 3 || tag == 4 || tag == 8) ? 16.0 : 18.0;
                window.enterActivationCodeButtonTextBlock.FontSize = codeFontSize;
                window.enterYourActivationCodeTextBlock.FontSize = codeFontSize;
                return null;
            }
        }

        /// <summary>
        /// Callback receiving the result state and a string resolver; a state with tag 1 shows the
        /// failure text in magenta, and every other state shows the success text in green.
        /// </summary>
        internal sealed class ActivationResultTextUpdater : FSharpFunc<Tuple<ActivationResultState, FSharpFunc<FSharpList<Tuple<Lang, string>>, string>>, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(Tuple<ActivationResultState, FSharpFunc<FSharpList<Tuple<Lang, string>>, string>> tupledArg)
            {
                ActivationResultState state = tupledArg.Item1;
                FSharpFunc<FSharpList<Tuple<Lang, string>>, string> getStr = tupledArg.Item2;
                UpgradeWindow window = owner.upgradeWindow;
                window.activationResultTextBox.Text = state.Tag == 1 ? getStr.Invoke(UIStrings.Strings.upgrade_activationfailed) : getStr.Invoke(UIStrings.Strings.upgrade_activationsuccessful);
                // The green is built as a WPF color, converted by UIColors.toFormsCol, then turned
                // into a brush by colToBrush, which takes colors in that form.
                SolidColorBrush successBrush = UIUtilsWPF.colToBrush.Invoke(UIUtilsWPF.UIColors.toFormsCol(System.Windows.Media.Color.FromRgb(50, 204, 51)));
                SolidColorBrush failureBrush = UIUtilsWPF.colToBrush.Invoke(UIUtilsWPF.UIColors.magenta);
                window.activationResultTextBox.Foreground = state.Tag == 1 ? failureBrush : successBrush;
                // The border reuses the text brush, so the box outline always matches the message
                // color.
                window.activationResultBorder.BorderBrush = window.activationResultTextBox.Foreground;
                return null;
            }
        }

        /// <summary>
        /// Callback receiving a chooser between the two bitmaps of each pair; it loads the two
        /// small social logos from the image cache, converts them to WPF bitmaps through
        /// owner.absImageToWPF, and shows the bitmap the chooser returns.
        /// </summary>
        internal sealed class SocialLogoUpdater : FSharpFunc<FSharpFunc<Tuple<BitmapSource, BitmapSource>, BitmapSource>, Unit>
        {
            public UpgradeSideWindow owner;
            public Images.ImageCache images;

            public override Unit Invoke(FSharpFunc<Tuple<BitmapSource, BitmapSource>, BitmapSource> pick)
            {
                owner.upgradeWindow.twitterLogoImage.Source = pick.Invoke(owner.absImageToWPF(images.TwitterSmall()));
                owner.upgradeWindow.facebookLogoImage.Source = pick.Invoke(owner.absImageToWPF(images.FacebookSmall()));
                return null;
            }
        }

        /// <summary>
        /// Gives one social button its own fixed color when Normal and gray in any other state.
        /// </summary>
        internal sealed class FacebookButtonColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
            {
                owner.upgradeWindow.facebookButtonGrid.Background = UIUtilsWPF.colToBrush.Invoke(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Normal ? System.Drawing.Color.FromArgb(255, 93, 130, 209) : System.Drawing.Color.FromArgb(255, 151, 151, 151));
                return null;
            }
        }

        /// <summary>
        /// Same rule as the other social button: its fixed color when Normal and gray otherwise.
        /// </summary>
        internal sealed class TwitterButtonColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
            {
                owner.upgradeWindow.twitterButtonGrid.Background = UIUtilsWPF.colToBrush.Invoke(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Normal ? System.Drawing.Color.FromArgb(255, 64, 191, 245) : System.Drawing.Color.FromArgb(255, 154, 154, 154));
                return null;
            }
        }

        /// <summary>
        /// Opens one fixed social page through UIUtilsWPF.openUrl.
        /// </summary>
        internal sealed class FacebookPageOpener : FSharpFunc<MouseButtonEventArgs, Unit>
        {
            public override Unit Invoke(MouseButtonEventArgs args)
            {
                UIUtilsWPF.openUrl("https://www.facebook.com/example.app");
                return null;
            }
        }

        /// <summary>
        /// Opens the other fixed social page through UIUtilsWPF.openUrl.
        /// </summary>
        internal sealed class TwitterPageOpener : FSharpFunc<MouseButtonEventArgs, Unit>
        {
            public override Unit Invoke(MouseButtonEventArgs args)
            {
                UIUtilsWPF.openUrl("https://twitter.com/example_app");
                return null;
            }
        }

        /// <summary>
        /// Run when the window raises a routed event; it attaches the entry-view behavior. It hooks
        /// the code box's formatting and input filter, creates the error and licence string
        /// subjects shared with StartActivation, binds their text to the current language, and
        /// attaches the activate, try-again and button-color handlers. The four fields must be set
        /// before Invoke.
        /// </summary>
        internal sealed class ActivationInitializer : FSharpFunc<RoutedEventArgs, Unit>
        {
            public UpgradeSideWindow owner;
            public UpgradeViewModel viewModel;
            public BehaviorSubject<Lang> lang;
            public BehaviorSubject<ActivationResultState> activationBoxState;

            public override Unit Invoke(RoutedEventArgs args)
            {
                UpgradeWindow window = owner.upgradeWindow;
                // Clicking the enter-code link calls owner.transitionToProScreen with true.
                window.enterActivationCodeButtonTextBlock.MouseUp += (sender, e) => owner.transitionToProScreen(true);

                TextBox codeBox = window.activationCodeTextBlock;
                // After any edit that leaves a dash position without a dash, the text is rewritten
                // by FormatActivationCode while keeping the caret the same distance from the end.
                // Typing 'E' at the end of "ABCD" gives "ABCDE", 0 characters after the caret; the
                // text becomes "ABCD-E" and the caret goes to 6, still at the end.
                codeBox.TextChanged += (sender, e) =>
                {
                    if (!IsValidActivationCode(codeBox.Text))
                    {
                        // Measured from the end because reformatting adds dashes before the caret,
                        // which would shift an index measured from the start.
                        int length = codeBox.Text.Length - codeBox.CaretIndex;
                        codeBox.Text = FormatActivationCode(codeBox.Text);
                        codeBox.CaretIndex = codeBox.Text.Length - length;
                    }
                };
                // Filters typed input before it reaches the box: setting Handled to true drops the
                // keystroke.
                codeBox.PreviewTextInput += (sender, e) =>
                {
                    bool flag;
                    if (IsHexShort(e.Text))
                    {
                        flag = false;
                    }
                    else if (string.Equals(e.Text, "-"))
                    {
                        // A typed dash is accepted only when the caret sits on a dash position (4,
                        // 9, 14 and so on), so a dash can only go where FormatActivationCode would
                        // put one.
                        flag = (codeBox.CaretIndex + 1) % 5 != 0;
                    }
                    else
                    {
                        flag = true;
                    }
                    // Any text that is neither hex nor a dash is dropped.
                    e.Handled = flag;
                };

                // Seeded with the invalid-code message and the personal licence so the text blocks
                // have content before any activation; ShowActivationResult pushes new values into
                // these same subjects.
                BehaviorSubject<FSharpList<Tuple<Lang, string>>> errorString = new BehaviorSubject<FSharpList<Tuple<Lang, string>>>(UIStrings.Strings.upgrade_activationfailederror_invalidactivationcode);
                BehaviorSubject<FSharpList<Tuple<Lang, string>>> licenceString = new BehaviorSubject<FSharpList<Tuple<Lang, string>>>(UIStrings.Strings.about_personallicence);
                // combineLatest fires on a change to either the language or the message, so the
                // error text follows language switches as well as new failures.
                UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<Tuple<Lang, FSharpList<Tuple<Lang, string>>>, Unit>.FromConverter(tupledArg =>
                {
                    window.errorTextBlock.Text = UIStrings.getString(tupledArg.Item1, tupledArg.Item2);
                    return null;
                }), global::FSharp.Control.Reactive.ObservableModule.combineLatest((IObservable<Lang>)lang, (IObservable<FSharpList<Tuple<Lang, string>>>)errorString));
                UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<Tuple<Lang, FSharpList<Tuple<Lang, string>>>, Unit>.FromConverter(tupledArg =>
                {
                    window.licenceTypeTextBlock.Text = UIStrings.getString(tupledArg.Item1, tupledArg.Item2);
                    return null;
                }), global::FSharp.Control.Reactive.ObservableModule.combineLatest((IObservable<Lang>)lang, (IObservable<FSharpList<Tuple<Lang, string>>>)licenceString));

                // Each activate click starts a new StartActivation, which re-reads the code box.
                window.acivateButtonGrid.MouseUp += (sender, e) => StartActivation(owner, viewModel, activationBoxState, errorString, licenceString);
                // Try again only plays the animation back to code entry; the code box keeps its
                // text.
                window.tryAgainButtonGrid.MouseLeftButtonUp += (sender, e) => AnimateEnterCodeSwap(owner);

                // Both button grids share the hover/pressed color rule from
                // SubscribeButtonGridState.
                foreach (Grid grid in new[] { window.acivateButtonGrid, window.tryAgainButtonGrid })
                {
                    SubscribeButtonGridState(grid);
                }

                // The cancel label takes its color from the pointer state of the cancel slider
                // grid, not from the label itself.
                UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>.FromConverter(state =>
                {
                    window.cancelButtonTextBlock.Foreground = UIUtilsWPF.colToBrush.Invoke(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Hover ? UIUtilsWPF.UIColors.magenta : state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.MouseDown ? UIUtilsWPF.UIColors.gray : UIUtilsWPF.UIColors.cyan);
                    return null;
                }), (IObservable<UIUtilsCrossPlatform.ButtonState>)UIUtilsWPF.UIElementToButtonsStateObv(window.cancelButtonSliderGrid));
                return null;
            }
        }

        /// <summary>
        /// Slides the video container 320 px to the left over 400 ms with a quadratic ease-in-out;
        /// it always starts from X = 0, so repeated clicks replay the same slide.
        /// </summary>
        internal sealed class VideoSlideAnimationHandler : FSharpFunc<MouseButtonEventArgs, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(MouseButtonEventArgs args)
            {
                QuadraticEase ease = new QuadraticEase
                {
                    EasingMode = EasingMode.EaseInOut
                };
                TranslateTransform translate = (TranslateTransform)owner.upgradeWindow.videoContainerGrid.RenderTransform;
                translate.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(0.0, -320.0, Millis(400))
                {
                    BeginTime = TimeSpan.FromMilliseconds(0.0),
                    EasingFunction = ease
                });
                return null;
            }
        }

        internal sealed class VisibilityUpdater : FSharpFunc<bool, Unit>
        {
            public UpgradeSideWindow owner;

            public override Unit Invoke(bool visible)
            {
                // Hidden, unlike Collapsed, keeps the window's layout space while it is invisible.
                owner.upgradeWindow.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
                return null;
            }
        }
    }
}
