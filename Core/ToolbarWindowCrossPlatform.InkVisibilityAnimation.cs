using System;
using System.Reactive.Subjects;
using static ViewModel;
using static ColorPickerControlCommon;
using Microsoft.FSharp.Core;

using static UIUtilsCrossPlatform;
using static DraleRel.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using static CrossPlatformUI;

using AnimationStep = System.Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<System.TimeSpan>, System.TimeSpan, CrossPlatformUI.AnimationEase>;

public static partial class ToolbarWindowCrossPlatform
{
    [Serializable]
    internal sealed class AsyncBindContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindContinuation(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // This runs computation first, then feeds its unit result to binder under the same
            // activation context.
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed class DebouncedAnimationAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ToolsViewModel toolsViewModel;
        public Window toolBarWindow;
        public FSharpFunc<string, Container> getGridContainer;
        public FSharpRef<Guid> translatingGrid1DebounceToken;
        public double topMarginOriginal;
        public double topMarginShawdowOriginal;
        public Guid localDebounceToken;
        public FSharpAsyncBuilder AsyncBuilder;

        internal DebouncedAnimationAsync(ToolsViewModel toolsViewModel, Window toolBarWindow, FSharpFunc<string, Container> getGridContainer, FSharpRef<Guid> translatingGrid1DebounceToken, double topMarginOriginal, double topMarginShawdowOriginal, Guid localDebounceToken, FSharpAsyncBuilder builder)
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

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // 3000 ms matches the "after 3 seconds" rule where this is scheduled. The sleep is
            // measured from when the delayed computation starts.
            var sleep = FSharpAsync.Sleep(3000);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new DispatchTranslatingGridAsync(toolsViewModel, toolBarWindow, getGridContainer, translatingGrid1DebounceToken, topMarginOriginal, topMarginShawdowOriginal, localDebounceToken, AsyncBuilder);
            // This wraps "sleep, then continuation" as a single async value.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation(sleep, continuation));
        }
    }

    [Serializable]
    internal sealed class AnimateToolbarDown : FSharpFunc<Unit, Unit>
    {
        public BehaviorSubject<bool> isDocked;
        public ToolsViewModel toolsViewModel;
        public Window toolBarWindow;
        public FSharpFunc<string, Container> getGridContainer;
        public FSharpRef<Guid> translatingGrid1DebounceToken;
        public double topMarginOriginal;
        public double topMarginShawdowOriginal;

        internal AnimateToolbarDown(BehaviorSubject<bool> isDocked, ToolsViewModel toolsViewModel, Window toolBarWindow, FSharpFunc<string, Container> getGridContainer, FSharpRef<Guid> translatingGrid1DebounceToken, double topMarginOriginal, double topMarginShawdowOriginal)
        {
            this.isDocked = isDocked;
            this.toolsViewModel = toolsViewModel;
            this.toolBarWindow = toolBarWindow;
            this.getGridContainer = getGridContainer;
            this.translatingGrid1DebounceToken = translatingGrid1DebounceToken;
            this.topMarginOriginal = topMarginOriginal;
            this.topMarginShawdowOriginal = topMarginShawdowOriginal;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // When drawing is off, nothing animates and the debounce token is left unchanged.
            if (toolsViewModel.InkVisible.Value)
            {

                trace($"InkVisibleDown " + DateTime.UtcNow.ToString("o"));
                var c = getGridContainer.Invoke("translatingGrid1");
                Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase> t =
                    new Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>(
                        c, //CrossPlatformUI.Container element
                        AnimationType.Top, //CrossPlatformUI.AnimationType type
                        null, //Microsoft.FSharp.Core.FSharpOption<double> from
                        (isDocked.Value ? -0.0 : 12.0) + topMarginOriginal, //double to
                        null, //Microsoft.FSharp.Core.FSharpOption<TimeSpan> delay
                        TimeSpan.FromMilliseconds(animationDurationLong), //System.TimeSpan duration
                        UIUtilsCrossPlatform.animationEase);//CrossPlatformUI.AnimationEase ease

                var cShawdow = getGridContainer.Invoke("translatingShawdowGrid");
                Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase> tShawdow =
                    new Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>(
                        cShawdow, //CrossPlatformUI.Container element
                        AnimationType.Top, //CrossPlatformUI.AnimationType type
                        null, //Microsoft.FSharp.Core.FSharpOption<double> from
                        (isDocked.Value ? -0.0 : 12.0) + topMarginShawdowOriginal, //double to
                        null, //Microsoft.FSharp.Core.FSharpOption<TimeSpan> delay
                        TimeSpan.FromMilliseconds(animationDurationLong), //System.TimeSpan duration
                        UIUtilsCrossPlatform.animationEase);//CrossPlatformUI.AnimationEase ease

                // Both steps are sent as one list on translatingGrid1's subject so they start
                // together. Their order is toolbar then shadow.
                getGridContainer.Invoke("translatingGrid1").animate.OnNext(FSharpList<AnimationStep>.Cons(t, FSharpList<AnimationStep>.Cons(tShawdow, FSharpList<AnimationStep>.Empty)));

                //after 3 seconds of the animation starting, check to see if the visibility has changed
                var translatingGrid1DebounceTokenLocal = Guid.NewGuid();
                // Each slide-down stores a fresh token and passes the same value to its delayed
                // check. A later slide-down, or a hide, replaces the shared token, so an older
                // pending check holds a value that no longer matches.
                translatingGrid1DebounceToken.Value = translatingGrid1DebounceTokenLocal;
                var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                // Delay defers building the sleep until Start runs it. The closure carries this
                // call's token, not the shared reference's current value.
                var delayed = builder.Delay<Unit>(new DebouncedAnimationAsync(toolsViewModel, toolBarWindow, getGridContainer, translatingGrid1DebounceToken, topMarginOriginal, topMarginShawdowOriginal, translatingGrid1DebounceTokenLocal, builder));
                // A null cancellation token means the default one. Start returns at once, and the
                // sleep and check run on the thread pool, off the caller's thread.
                FSharpAsync.Start(delayed, null);
            }
            // null is how F# represents unit.
            return null;
        }
    }

    [Serializable]
    internal sealed class InkVisibilityChangeHandler<Key> : FSharpFunc<bool, Unit>
    {
        public CreateWindowParams<Key> winPars;
        public BehaviorSubject<bool> isDocked;
        public ToolsViewModel toolsViewModel;
        public FSharpFunc<string, Container> getGridContainer;
        public FSharpRef<Guid> translatingGrid1DebounceToken;
        public double topMarginOriginal;
        public double topMarginShawdowOriginal;

        internal InkVisibilityChangeHandler(CreateWindowParams<Key> winPars, BehaviorSubject<bool> isDocked, ToolsViewModel toolsViewModel, FSharpFunc<string, Container> getGridContainer, FSharpRef<Guid> translatingGrid1DebounceToken, double topMarginOriginal, double topMarginShawdowOriginal)
        {
            this.winPars = winPars;
            this.isDocked = isDocked;
            this.toolsViewModel = toolsViewModel;
            this.getGridContainer = getGridContainer;
            this.translatingGrid1DebounceToken = translatingGrid1DebounceToken;
            this.topMarginOriginal = topMarginOriginal;
            this.topMarginShawdowOriginal = topMarginShawdowOriginal;
        }

        public override Unit Invoke(bool visible)
        {
            // Hiding replaces the token so that any delayed check already scheduled by a
            // slide-down no longer matches the shared value.
            if (!visible)
                translatingGrid1DebounceToken.Value = Guid.NewGuid();

            double proToolsHeight = 30.0;
            trace("InkVisible " + (visible ? "true" : "false") + " " + DateTime.UtcNow.ToString("o"));

            // Each false flag adds 30. With all three false, disabledRowsHeight is 90; with all true, 0.
            double disabledRowsHeight = (winPars.enableShapeTools ? 0.0 : 30.0) + (winPars.enableScreenshotTool ? 0.0 : 30.0) + (winPars.enableWhiteboardTool ? 0.0 : 30.0);
            // Worked example: 90 with pro tools shown gives 90 - 360 = -270. 0 with pro
            // tools hidden gives -300. The range is -360 to -210.
            double hiddenOffset = disabledRowsHeight + (!toolsViewModel.HideProTools.Value ? -330.0 - proToolsHeight : -300.0);

            // When becoming visible, the toolbar slides from the hidden offset plus the margin down
            // to its margin. When hiding, it slides from its margin to the hidden offset plus the margin.
            var t = new AnimationStep(
                getGridContainer.Invoke("translatingGrid1"),
                AnimationType.Top,
                FSharpOption<double>.Some((visible ? hiddenOffset : 0.0) + topMarginOriginal),
                (visible ? 0.0 : hiddenOffset) + topMarginOriginal,
                null,
                TimeSpan.FromMilliseconds(animationDurationLong),
                UIUtilsCrossPlatform.animationEase);

            // Docked gives 480 - 120 = 360. Undocked gives 0, and the duration below is also 0, so
            // the clip grid jumps instead of sliding.
            double clipOffset = isDocked.Value ? 480.0 - 120.0 : 0.0;
            var tClip = new AnimationStep(
                getGridContainer.Invoke("toolbarVerticleClipTranslationGrid"),
                AnimationType.Top,
                FSharpOption<double>.Some(visible ? clipOffset : 0.0),
                visible ? 0.0 : clipOffset,
                null,
                TimeSpan.FromMilliseconds(isDocked.Value ? animationDurationLong : 0.0),
                UIUtilsCrossPlatform.animationEase);

            var tShawdow = new AnimationStep(
                getGridContainer.Invoke("translatingShawdowGrid"),
                AnimationType.Top,
                FSharpOption<double>.Some((visible ? hiddenOffset : 0.0) + topMarginShawdowOriginal),
                (visible ? 0.0 : hiddenOffset) + topMarginShawdowOriginal,
                null,
                TimeSpan.FromMilliseconds(animationDurationLong),
                UIUtilsCrossPlatform.animationEase);

            // All three steps go through the animate subject of translatingGrid1, including the
            // clip and shadow steps that target other containers. The list order is toolbar, clip,
            // shadow.
            getGridContainer.Invoke("translatingGrid1").animate.OnNext(FSharpList<AnimationStep>.Cons(t, FSharpList<AnimationStep>.Cons(tClip, FSharpList<AnimationStep>.Cons(tShawdow, FSharpList<AnimationStep>.Empty))));
            return null;
        }
    }

    [Serializable]
    internal sealed class DisposeAction : FSharpFunc<IDisposable, Unit>
    {
        internal DisposeAction()
        {
        }

        public override Unit Invoke(IDisposable d)
        {
            // A null entry throws here and stops any iteration that uses this action.
            d.Dispose();
            return null;
        }
    }

    [Serializable]
    internal sealed class CollectButtonDisposable : FSharpFunc<IDisposable, Unit>
    {
        public FSharpRef<FSharpList<IDisposable>> buttonDisps;

        internal CollectButtonDisposable(FSharpRef<FSharpList<IDisposable>> buttonDisps)
        {
            this.buttonDisps = buttonDisps;
        }

        public override Unit Invoke(IDisposable d)
        {
            // New disposables are prepended, so the list holds the newest first. The reference is
            // shared, so whoever later disposes the list sees every one collected.
            buttonDisps.Value = FSharpList<IDisposable>.Cons(d, buttonDisps.Value);
            return null;
        }
    }

#if false // set-A twin of ColorPickerLayoutUpdater (ToolbarWindowCrossPlatform.ColorPickerLayoutAndPopups.cs), which has the body; left out of the build
    [Serializable]
    internal sealed partial class ColorPickerLayoutHandler<Key> : FSharpFunc<Tuple<bool, Tuple<bool, bool>>, Unit>
    {
        public CreateWindowParams<Key> winPars;
        public FSharpFunc<string, Container> getGridContainer;
        public BehaviorSubject<ColorPickerLayoutParams> colorPickerParams;

        internal ColorPickerLayoutHandler(CreateWindowParams<Key> winPars, FSharpFunc<string, Container> getGridContainer, BehaviorSubject<ColorPickerLayoutParams> colorPickerParams)
        {
            this.winPars = winPars;
            this.getGridContainer = getGridContainer;
            this.colorPickerParams = colorPickerParams;
        }
    }
#endif
}
