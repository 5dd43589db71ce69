/*
 * Closure objects, written as F# function values and plain handlers, wire the toolbar window's
 * named containers, images and view-model subjects together. Most compose two functions or capture
 * a few values and then push a result into a reactive subject on a container or window, such as
 * background, height, margin, animate, dragMove or dispatch. Containers are fetched by string name
 * through a captured getGridContainer function on each call. Unit results are returned as null,
 * the F# runtime's unit value. The translating-grid pair shares a mutable Guid reference, so that
 * only the most recent scheduled request animates.
 */
using System;
using System.Reactive.Subjects;
using static CrossPlatformUI;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using AnimationStep = System.Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<System.TimeSpan>, System.TimeSpan, CrossPlatformUI.AnimationEase>;

public static partial class ToolbarWindowCrossPlatform
{
    /// <summary>
    /// Function that sends a UI color through func1 to get a view-model color, then hands that
    /// value to func2 for its side effect.
    /// </summary>
    internal sealed class ColorMappingSetter : FSharpFunc<CrossPlatformUI.Color, Unit>
    {
        public FSharpFunc<CrossPlatformUI.Color, ViewModel.Color> func1;
        public FSharpFunc<ViewModel.Color, Unit> func2;

        internal ColorMappingSetter(FSharpFunc<CrossPlatformUI.Color, ViewModel.Color> func1, FSharpFunc<ViewModel.Color, Unit> func2)
        {
            this.func1 = func1;
            this.func2 = func2;
        }

        /// <summary>
        /// func1 must run first because func2 takes its output; any exception from either function
        /// reaches the caller.
        /// </summary>
        public override Unit Invoke(CrossPlatformUI.Color x)
        {
            return func2.Invoke(func1.Invoke(x));
        }
    }

    /// <summary>
    /// Ignores the button it is given and does nothing; returning null yields unit, so it can fill
    /// any slot that needs a MenuButtons-to-unit function.
    /// </summary>
    internal sealed class MenuButtonConverter : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit>
    {
        internal MenuButtonConverter()
        {
        }

        public override Unit Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons button)
        {
            return null;
        }
    }

    /// <summary>
    /// Runs func1 on the button, then passes its unit result to func2, so func2's side effects
    /// always follow func1's.
    /// </summary>
    internal sealed class MenuButtonHandler : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit>
    {
        public FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit> func1;
        public FSharpFunc<Unit, Unit> func2;

        internal MenuButtonHandler(FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit> func1, FSharpFunc<Unit, Unit> func2)
        {
            this.func1 = func1;
            this.func2 = func2;
        }

        public override Unit Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons x)
        {
            return func2.Invoke(func1.Invoke(x));
        }
    }

    /// <summary>
    /// Predicate bound to one captured button value x; Invoke reports whether another button equals
    /// it.
    /// </summary>
    internal sealed class MenuButtonEqualityPredicate : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool>
    {
        public ToolbarButtonUtilsCrossPlatform.MenuButtons x;

        internal MenuButtonEqualityPredicate(ToolbarButtonUtilsCrossPlatform.MenuButtons x)
        {
            this.x = x;
        }

        public override bool Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons y)
        {
            // Compares through the Equals overload that takes
            // LanguagePrimitives.GenericEqualityComparer, that is, F# generic equality rather than
            // reference identity.
            return x.Equals((object)y, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    /// <summary>
    /// Returns the logical negation of its input: true gives false and false gives true.
    /// </summary>
    internal sealed class BoolIdentity : FSharpFunc<bool, bool>
    {
        internal BoolIdentity()
        {
        }

        public override bool Invoke(bool value)
        {
            return !value;
        }
    }

    /// <summary>
    /// Applies func1 to the button and feeds the resulting bool to func2; with a negating func2
    /// such as BoolIdentity, the result of func1 is inverted.
    /// </summary>
    internal sealed class MenuButtonFilter : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool>
    {
        public FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool> func1;
        public FSharpFunc<bool, bool> func2;

        internal MenuButtonFilter(FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool> func1, FSharpFunc<bool, bool> func2)
        {
            this.func1 = func1;
            this.func2 = func2;
        }

        public override bool Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons x)
        {
            return func2.Invoke(func1.Invoke(x));
        }
    }

    /// <summary>
    /// Updates the background of the "colorPicketRightTriangle" container whenever a view-model
    /// color arrives.
    /// </summary>
    internal sealed class CurrentColorBinder : FSharpFunc<ViewModel.Color, Unit>
    {
        public FSharpFunc<string, Container> getGridContainer;

        internal CurrentColorBinder(FSharpFunc<string, Container> getGridContainer)
        {
            this.getGridContainer = getGridContainer;
        }

        public override Unit Invoke(ViewModel.Color color)
        {
            // The background is set to white only when the incoming color equals ViewModel.black
            // by generic equality, and to black for every other color, so a black selection gives
            // a white triangle.
            getGridContainer.Invoke("colorPicketRightTriangle").background.OnNext(FSharpOption<CrossPlatformUI.Color>.Some(color.Equals((object)ViewModel.black, LanguagePrimitives.GenericEqualityComparer) ? CrossPlatformUI.Colors.white : CrossPlatformUI.Colors.black));
            return null;
        }
    }

    /// <summary>
    /// Resizes the middle shadow and moves the bottom shadow when the hide-pro flag changes, and
    /// reads the three tool-enable flags from winPars on every call.
    /// </summary>
    internal sealed class HideProToolsHandler<Key> : FSharpFunc<bool, Unit>
    {
        public CreateWindowParams<Key> winPars;
        public FSharpFunc<string, Container> getGridContainer;

        internal HideProToolsHandler(CreateWindowParams<Key> winPars, FSharpFunc<string, Container> getGridContainer)
        {
            this.winPars = winPars;
            this.getGridContainer = getGridContainer;
        }

        public override Unit Invoke(bool hidePro)
        {
            // The conditional binds before the additions, so the base is 327 when pro tools are
            // hidden and 387 otherwise. Each of the shape, screenshot and whiteboard tools that is disabled takes
            // off 30. With exactly one flag true: 327 - 60 = 267 hidden, 387 - 60 = 327 shown.
            getGridContainer.Invoke("middleShadow").height.OnNext(FSharpOption<double>.Some((hidePro ? 327 : 357 + 30) +
                                                                                             (winPars.enableShapeTools ? 0 : -30) +
                                                                                             (winPars.enableScreenshotTool ? 0 : -30) +
                                                                                             (winPars.enableWhiteboardTool ? 0 : -30)));
            // The second margin component is computed with exactly the same expression as the
            // middleShadow height, so the two values always match; changing one formula without
            // the other would separate them. The first component stays fixed at 526 and the last
            // two at 0.
            getGridContainer.Invoke("BottomShadow").margin.OnNext(new Tuple<double, double, double, double>(526,
                                                                                                             (hidePro ? 327 : 357 + 30) +
                                                                                                             (winPars.enableShapeTools ? 0 : -30) +
                                                                                                             (winPars.enableScreenshotTool ? 0 : -30) +
                                                                                                             (winPars.enableWhiteboardTool ? 0 : -30), 0, 0));
            return null;
        }
    }

    /// <summary>
    /// Forwards a mouse event to the window's dragMove subject, but only when the left button is
    /// down; events without it are dropped.
    /// </summary>
    internal sealed class DragMoveOnLeftPress : FSharpFunc<MouseArgs, Unit>
    {
        public Window toolBarWindow;

        internal DragMoveOnLeftPress(Window toolBarWindow)
        {
            this.toolBarWindow = toolBarWindow;
        }

        public override Unit Invoke(MouseArgs e)
        {
            if (e.leftButtonDown)
                toolBarWindow.dragMove.OnNext(null);
            return null;
        }
    }

    /// <summary>
    /// F# type function that, on each Specialize call, builds a new IdentityFunc for the requested
    /// type and gives it a reference back to this instance.
    /// </summary>
    internal sealed class IdentityTypeFunc : FSharpTypeFunc
    {
        internal IdentityTypeFunc()
        {
        }

        public override object Specialize<T>()
        {
            return new IdentityFunc<T>(this);
        }
    }

    internal sealed class IdentityFunc<T> : FSharpFunc<T, T>
    {
        public IdentityTypeFunc TypeFuncSpecializer;

        internal IdentityFunc(IdentityTypeFunc typeFunc)
        {
            TypeFuncSpecializer = typeFunc;
        }

        /// <summary>
        /// Returns its argument unchanged through Operators.Identity; the stored
        /// TypeFuncSpecializer plays no part in the result.
        /// </summary>
        public override T Invoke(T x)
        {
            return Operators.Identity(x);
        }
    }

    /// <summary>
    /// Chooses the eye button image from a pair of button state and ink visibility, then applies it
    /// to the "eyeImage" element.
    /// </summary>
    internal sealed class ButtonStateHandler : FSharpFunc<Tuple<UIUtilsCrossPlatform.ButtonState, bool>, Unit>
    {
        public Images.ImageCache images;
        public FSharpFunc<string, FSharpFunc<BitmapImage, Unit>> getImageSetter;

        internal ButtonStateHandler(Images.ImageCache images, FSharpFunc<string, FSharpFunc<BitmapImage, Unit>> getImageSetter)
        {
            this.images = images;
            this.getImageSetter = getImageSetter;
        }

        public override Unit Invoke(Tuple<UIUtilsCrossPlatform.ButtonState, bool> eyeState)
        {
            var state = eyeState.Item1;
            var visible = eyeState.Item2;
            // Hover is checked before mouse-down, so a state that reports hover never reaches the
            // click images. Example: not hovered, mouse down, visible false gives
            // EyeClosedButtonClick; neither hovered nor down with visible true gives EyeButton.
            var image =
                state.IsHover ?
                    (visible ? images.EyeButtonHover() : images.EyeClosedButtonHover()) :
                state.IsMouseDown ?
                    (visible ? images.EyeButtonClick() : images.EyeClosedButtonClick()) :
                (visible ? images.EyeButton() : images.EyeClosedButton());

            // getImageSetter is curried: the name first selects a setter, which is then invoked
            // with the chosen bitmap.
            return getImageSetter.Invoke("eyeImage").Invoke(image);
        }
    }

    /// <summary>
    /// Toggles ink visibility on mouse-up by reading InkVisible.Value and pushing its negation, so
    /// the current value must already be set before the first event.
    /// </summary>
    internal sealed class EyeImageMouseUpHandler
    {
        public ViewModel.ToolsViewModel toolsViewModel;

        public EyeImageMouseUpHandler(ViewModel.ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        internal void Invoke(MouseArgs e)
        {
            toolsViewModel.InkVisible.OnNext(!toolsViewModel.InkVisible.Value);
        }
    }

    /// <summary>
    /// Ignores the mouse arguments and always reports OtherButton as pressed.
    /// </summary>
    internal sealed class ButtonPressedForwarder
    {
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;

        public ButtonPressedForwarder(Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed)
        {
            this.buttonPressed = buttonPressed;
        }

        internal void Invoke(MouseArgs e)
        {
            buttonPressed.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);
        }
    }

    /// <summary>
    /// Ignores the mouse arguments and always reports OtherButton as hovered.
    /// </summary>
    internal sealed class ButtonHoveredForwarder
    {
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered;

        public ButtonHoveredForwarder(Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered)
        {
            this.buttonHovered = buttonHovered;
        }

        internal void Invoke(MouseArgs e)
        {
            buttonHovered.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);
        }
    }

    /// <summary>
    /// Discards the mouse arguments and returns unit.
    /// </summary>
    internal sealed class NoOpMouseArgsHandler : FSharpFunc<MouseArgs, Unit>
    {
        internal NoOpMouseArgsHandler()
        {
        }

        public override Unit Invoke(MouseArgs e)
        {
            return null;
        }
    }

    /// <summary>
    /// Pushes the unit value it receives into the captured subject, then returns unit.
    /// </summary>
    internal sealed class UnitSubjectForwarder : FSharpFunc<Unit, Unit>
    {
        public Subject<Unit> objectArg;

        internal UnitSubjectForwarder(Subject<Unit> objectArg)
        {
            this.objectArg = objectArg;
        }

        public override Unit Invoke(Unit value)
        {
            objectArg.OnNext(value);
            return null;
        }
    }

    internal sealed class EyeImageClickHandler
    {
        public ViewModel.ToolsViewModel toolsViewModel;

        public EyeImageClickHandler(ViewModel.ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        internal void Invoke(MouseArgs args)
        {
            // The no-op handler turns the mouse arguments into unit, and that unit is pushed into
            // InkVisibleDown, so each click emits exactly one unit there.
            new UnitSubjectForwarder(toolsViewModel.InkVisibleDown).Invoke(new NoOpMouseArgsHandler().Invoke(args));
        }
    }

    /// <summary>
    /// Moves translatingGrid1 and translatingShawdowGrid back to their stored top values, but only
    /// when it is still the latest scheduled request.
    /// </summary>
    internal sealed class TranslatingGridAnimator : FSharpFunc<Unit, Unit>
    {
        public ViewModel.ToolsViewModel toolsViewModel;
        public FSharpFunc<string, Container> getGridContainer;
        public FSharpRef<Guid> translatingGrid1DebounceToken;
        public double topMarginOriginal;
        public double topMarginShawdowOriginal;
        public Guid localDebounceToken;

        internal TranslatingGridAnimator(ViewModel.ToolsViewModel toolsViewModel, FSharpFunc<string, Container> getGridContainer, FSharpRef<Guid> translatingGrid1DebounceToken, double topMarginOriginal, double topMarginShawdowOriginal, Guid localDebounceToken)
        {
            this.toolsViewModel = toolsViewModel;
            this.getGridContainer = getGridContainer;
            this.translatingGrid1DebounceToken = translatingGrid1DebounceToken;
            this.topMarginOriginal = topMarginOriginal;
            this.topMarginShawdowOriginal = topMarginShawdowOriginal;
            this.localDebounceToken = localDebounceToken;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // The shared reference is compared with the token captured at creation; if another
            // request has since written a different Guid, or ink is hidden, nothing is animated.
            if (translatingGrid1DebounceToken.Value.Equals(localDebounceToken) && toolsViewModel.InkVisible.Value)
            {
                // Builds a two-step F# list, with the main grid first and the shadow grid second,
                // each targeting Top with zero duration so the move is immediate; the None fields
                // leave those options unset.
                var animations = FSharpList<AnimationStep>.Cons(
                    new AnimationStep(getGridContainer.Invoke("translatingGrid1"), AnimationType.Top, null, topMarginOriginal, null, TimeSpan.FromMilliseconds(0), UIUtilsCrossPlatform.animationEase),
                    FSharpList<AnimationStep>.Cons(
                        new AnimationStep(getGridContainer.Invoke("translatingShawdowGrid"), AnimationType.Top, null, topMarginShawdowOriginal, null, TimeSpan.FromMilliseconds(0), UIUtilsCrossPlatform.animationEase),
                        FSharpList<AnimationStep>.Empty));
                // Both steps go through the main grid's animate subject, including the one for the
                // shadow grid.
                getGridContainer.Invoke("translatingGrid1").animate.OnNext(animations);
            }
            return null;
        }
    }

    /// <summary>
    /// Async step that schedules a TranslatingGridAnimator on the window's dispatch subject,
    /// passing on every captured value, including the debounce token, without change.
    /// </summary>
    internal sealed class DispatchTranslatingGridAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ViewModel.ToolsViewModel toolsViewModel;
        public Window toolBarWindow;
        public FSharpFunc<string, Container> getGridContainer;
        public FSharpRef<Guid> translatingGrid1DebounceToken;
        public double topMarginOriginal;
        public double topMarginShawdowOriginal;
        public Guid localDebounceToken;
        public FSharpAsyncBuilder AsyncBuilder;

        internal DispatchTranslatingGridAsync(ViewModel.ToolsViewModel toolsViewModel, Window toolBarWindow, FSharpFunc<string, Container> getGridContainer, FSharpRef<Guid> translatingGrid1DebounceToken, double topMarginOriginal, double topMarginShawdowOriginal, Guid localDebounceToken, FSharpAsyncBuilder builder)
        {
            this.toolsViewModel = toolsViewModel;
            this.toolBarWindow = toolBarWindow;
            this.getGridContainer = getGridContainer;
            this.translatingGrid1DebounceToken = translatingGrid1DebounceToken;
            this.topMarginOriginal = topMarginOriginal;
            this.topMarginShawdowOriginal = topMarginShawdowOriginal;
            this.localDebounceToken = localDebounceToken;
            AsyncBuilder = builder;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            toolBarWindow.dispatch.OnNext(new TranslatingGridAnimator(toolsViewModel, getGridContainer, translatingGrid1DebounceToken, topMarginOriginal, topMarginShawdowOriginal, localDebounceToken));
            // Returns the builder's Zero, an async that completes with unit as soon as it runs;
            // the animation itself happens when the dispatched function is invoked.
            return AsyncBuilder.Zero();
        }
    }
}
