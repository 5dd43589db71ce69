/*
 * Small function objects that let functional-style code drive a WPF ink window: show, hide and
 * close it, run work on its dispatcher, subscribe to observables on the current synchronization
 * context, and attach or detach SourceInitialized and MouseWheel handlers. Curried callbacks that
 * take a sender and then event args are turned into ordinary EventHandler or
 * MouseWheelEventHandler delegates by factory objects paired with invoker classes. A
 * DynamicRenderer subclass passes each raw stylus down, move and up report, with the reflection
 * handles it holds, to updateStylusPoints. Other closures clear the canvas, turn wheel movement
 * into pen size steps, force a DPI scale of one through reflection, store a startup scale in a
 * shared cell, and map stylus points through a matrix.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Ink;
using System.Threading;
using System.Reactive.Linq;
using DraleRel;
using Microsoft.FSharp.Core;
using System.Windows.Input.StylusPlugIns;
using System.Reflection;
using InkCanvas = System.Windows.Controls.InkCanvas;

    public static partial class InkWindow {

        internal sealed partial class CloseWindowAction : FSharpFunc<Unit, Unit> {
            /// <summary>
            /// Returns null, which stands for the unit value. A failure in Close is rethrown under
            /// a fixed message, with the original exception kept as the inner exception.
            /// </summary>
            public override Unit Invoke(Unit unitVar0) {
                try {
                    window.Close();
                    return null;
                }
                catch (Exception e) {
                    throw new Exception("Error occured when trying to close Ink Window", e);
                }
            }
        }

        [Serializable]
        internal sealed class ShowWindowAction : FSharpFunc<Unit, Unit> {
            public InkHostWindow window;

            internal ShowWindowAction(InkHostWindow window) {
                this.window = window;
            }

            /// <summary>
            /// Show makes the window visible without blocking, unlike ShowDialog, so the call
            /// returns at once.
            /// </summary>
            public override Unit Invoke(Unit unitVar) {
                window.Show();
                return null;
            }
        }

        [Serializable]
        internal sealed class HideWindowAction : FSharpFunc<Unit, Unit> {
            public InkHostWindow window;

            internal HideWindowAction(InkHostWindow window) {
                this.window = window;
            }

            /// <summary>
            /// Hide keeps the window object alive so ShowWindowAction can show it again, whereas a
            /// closed WPF window cannot be shown again.
            /// </summary>
            public override Unit Invoke(Unit unitVar) {
                window.Hide();
                return null;
            }
        }

        /// <summary>
        /// Bridges a unit-to-unit function to a parameterless method so that it can be bound into a
        /// System.Action delegate.
        /// </summary>
        [Serializable]
        internal sealed class UnitActionAdapter {
            public FSharpFunc<Unit, Unit> f;

            public UnitActionAdapter(FSharpFunc<Unit, Unit> f) {
                this.f = f;
            }

            internal void Invoke() {
                f.Invoke(null);
            }
        }

        [Serializable]
        internal sealed class InvokeOnDispatcher : FSharpFunc<FSharpFunc<Unit, Unit>, Unit> {
            public InkHostWindow window;

            internal InvokeOnDispatcher(InkHostWindow window) {
                this.window = window;
            }

            public override Unit Invoke(FSharpFunc<Unit, Unit> f) {
                // Dispatcher.Invoke runs f synchronously on the window's UI thread and blocks the
                // caller until it finishes, so exceptions from f come back to the caller. Called
                // from the UI thread itself, it runs f directly.
                window.Dispatcher.Invoke(new Action(new UnitActionAdapter(f).Invoke));
                return null;
            }
        }

        [Serializable]
        internal sealed class ObservableSubscriber<T> : FSharpFunc<IObservable<T>, IDisposable> {
            public FSharpFunc<T, Unit> func;

            internal ObservableSubscriber(FSharpFunc<T, Unit> func) {
                this.func = func;
            }

            public override IDisposable Invoke(IObservable<T> obv) {
                // SynchronizationContext.Current is read when Invoke runs, not when the subscriber
                // is built, so notifications are delivered on the context of the thread that
                // subscribes.
                return Core.robustSubscribe<T>(func, obv.ObserveOn(SynchronizationContext.Current));
            }
        }

        [Serializable]
        internal sealed class AddSourceInitializedHandler : FSharpFunc<EventHandler, Unit> {
            public InkHostWindow window;

            internal AddSourceInitializedHandler(InkHostWindow window) {
                this.window = window;
            }

            public override Unit Invoke(EventHandler eventDelegate) {
                window.SourceInitialized += eventDelegate;
                return null;
            }
        }

        [Serializable]
        internal sealed class RemoveSourceInitializedHandler : FSharpFunc<EventHandler, Unit> {
            public InkHostWindow window;

            internal RemoveSourceInitializedHandler(InkHostWindow window) {
                this.window = window;
            }

            /// <summary>
            /// Removal only works with the same delegate instance that was added, because a
            /// delegate built over a different target object does not compare equal.
            /// </summary>
            public override Unit Invoke(EventHandler eventDelegate) {
                window.SourceInitialized -= eventDelegate;
                return null;
            }
        }

        [Serializable]
        internal sealed class CallbackEventHandlerInvoker {
            public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

            public CallbackEventHandlerInvoker(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) {
                this.callback = callback;
            }

            internal void Invoke(object sender, EventArgs args) {
                // InvokeFast applies the curried callback to sender and args in one call. When the
                // closure supports two arguments at once, it takes that path instead of building
                // the intermediate function.
                FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, sender, args);
            }
        }

        [Serializable]
        internal sealed class EventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> {
            internal EventHandlerFactory2() {
            }

            public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) {
                // Each call wraps the callback in a fresh invoker, so two handlers built from the
                // same callback are different delegates and cannot remove each other.
                return new EventHandler(new CallbackEventHandlerInvoker(callback).Invoke);
            }
        }

        [Serializable]
        internal sealed class DpiScaleUpdater2 : FSharpFunc<EventArgs, Unit> {
            public InkHostWindow window;
            public FieldInfo currentDPIScale;
            public MethodInfo NotifyRendererOfDpiChange;
            public MethodInfo UpdateWorldTransform;
            public MethodInfo UpdateWindowSettings;

            internal DpiScaleUpdater2(InkHostWindow window, FieldInfo currentDPIScale, MethodInfo NotifyRendererOfDpiChange,
                MethodInfo UpdateWorldTransform, MethodInfo UpdateWindowSettings) {
                this.window = window;
                this.currentDPIScale = currentDPIScale;
                this.NotifyRendererOfDpiChange = NotifyRendererOfDpiChange;
                this.UpdateWorldTransform = UpdateWorldTransform;
                this.UpdateWindowSettings = UpdateWindowSettings;
            }

            /// <summary>
            /// Reads the object held in currentDPIScale on the window's composition target and
            /// overwrites its private dpiScale field with 1 by 1. It then notifies the renderer,
            /// recomputes the world transform from that object and refreshes the window settings,
            /// in that order. The window needs a presentation source, because FromVisual returns
            /// null otherwise and the first line throws. If the dpiScale field is missing, GetField
            /// returns null and SetValue throws.
            /// </summary>
            public override Unit Invoke(EventArgs args) {
                var compositionTarget = PresentationSource.FromVisual(window).CompositionTarget;
                var mgr = currentDPIScale.GetValue(compositionTarget);
                var type = mgr.GetType();
                var dpiScaleField = type.GetField("dpiScale", BindingFlags.NonPublic | BindingFlags.Instance);
                dpiScaleField.SetValue(mgr, new DpiScale(1, 1));
                // MethodInfo.Invoke throws if these argument arrays do not match the reflected
                // method's parameters: one bool, one manager object, then none.
                var notyfied = NotifyRendererOfDpiChange.Invoke(compositionTarget, new object[] { true });

                var updated = UpdateWorldTransform.Invoke(compositionTarget, new object[] { mgr });

                var windowUpdated = UpdateWindowSettings.Invoke(compositionTarget, new object[] { });

                return null;
            }
        }

        [Serializable]
        internal sealed class StartupScaleSetter : FSharpFunc<double, Unit> {
            public FSharpRef<double> startupScale;

            internal StartupScaleSetter(FSharpRef<double> startupScale) {
                this.startupScale = startupScale;
            }

            /// <summary>
            /// Writes into the shared reference cell, so every closure holding the same FSharpRef
            /// sees the new scale.
            /// </summary>
            public override Unit Invoke(double scale) {
                startupScale.contents = scale;
                return null;
            }
        }

        [Serializable]
        internal sealed partial class StylusRawInputRenderer : DynamicRenderer {
            /// <summary>
            /// Reflection handles held on the renderer and passed unchanged to updateStylusPoints
            /// on each stylus event.
            /// </summary>
            public PropertyInfo ReportProperty;
            public PropertyInfo StylusDeviceProperty;
            public PropertyInfo StylusDeviceImplProperty;
            public FieldInfo StylusLogicField;
            public FieldInfo TransformToDeviceField;

            /// <summary>
            /// Stylus plug-in callbacks like this run on the stylus input thread rather than the UI
            /// thread. The base DynamicRenderer handling runs first, then updateStylusPoints
            /// receives the same raw input. The move and up overrides follow the same pattern.
            /// </summary>
            protected override void OnStylusDown(RawStylusInput rawStylusInput) {
                base.OnStylusDown(rawStylusInput);
                updateStylusPoints(ReportProperty, StylusDeviceProperty, StylusDeviceImplProperty, StylusLogicField, TransformToDeviceField, this, rawStylusInput);
            }

            protected override void OnStylusMove(RawStylusInput rawStylusInput) {
                base.OnStylusMove(rawStylusInput);
                updateStylusPoints(ReportProperty, StylusDeviceProperty, StylusDeviceImplProperty, StylusLogicField, TransformToDeviceField, this, rawStylusInput);
            }

            protected override void OnStylusUp(RawStylusInput rawStylusInput) {
                base.OnStylusUp(rawStylusInput);
                updateStylusPoints(ReportProperty, StylusDeviceProperty, StylusDeviceImplProperty, StylusLogicField, TransformToDeviceField, this, rawStylusInput);
            }
        }

        [Serializable]
        internal sealed class StylusEventPointsGetter<TElement> : FSharpFunc<TElement, StylusPointCollection> where TElement : IInputElement {
            public StylusEventArgs e;

            internal StylusEventPointsGetter(StylusEventArgs e) {
                this.e = e;
            }

            /// <summary>
            /// GetStylusPoints returns the event's points in the coordinate space of element.
            /// </summary>
            public override StylusPointCollection Invoke(TElement element) {
                return e.GetStylusPoints(element);
            }
        }

        [Serializable]
        internal sealed class TouchPointsConverter<TElement> : FSharpFunc<TElement, StylusPointCollection> where TElement : IInputElement {
            public TouchEventArgs e;

            internal TouchPointsConverter(TouchEventArgs e) {
                this.e = e;
            }

            /// <summary>
            /// A touch event yields one point at the touch position relative to input, with default
            /// pressure, so touch can be handled like a one-point stylus report.
            /// </summary>
            public override StylusPointCollection Invoke(TElement input) {
                Point position = e.GetTouchPoint(input).Position;
                return new StylusPointCollection(new StylusPoint[] { new StylusPoint(position.X, position.Y) });
            }
        }

        [Serializable]
        internal sealed class ClearInkCanvasAction<T> : FSharpFunc<T, Unit> {
            public InkCanvas inkCanvas;
            public FSharpRef<bool> undoInProgress;
            public FSharpFunc<Unit, Unit> clearText;

            internal ClearInkCanvasAction(InkCanvas inkCanvas, FSharpRef<bool> undoInProgress, FSharpFunc<Unit, Unit> clearText) {
                this.inkCanvas = inkCanvas;
                this.undoInProgress = undoInProgress;
                this.clearText = clearText;
            }

            /// <summary>
            /// lastScreen is ignored. undoInProgress stays true while Strokes is replaced, so
            /// handlers that fire during the replacement see the flag set and can tell the clear
            /// apart from a user edit.
            /// </summary>
            public override Unit Invoke(T lastScreen) {
                clearText.Invoke(null);
                undoInProgress.contents = true;
                // Assigning a new collection replaces the old one rather than removing strokes
                // from it, so the old collection raises no per-stroke change events.
                inkCanvas.Strokes = new System.Windows.Ink.StrokeCollection();
                undoInProgress.contents = false;
                return null;
            }
        }

        [Serializable]
        internal sealed class AddMouseWheelHandler : FSharpFunc<MouseWheelEventHandler, Unit> {
            public UIElement elem;

            internal AddMouseWheelHandler(UIElement elem) {
                this.elem = elem;
            }

            public override Unit Invoke(MouseWheelEventHandler eventDelegate) {
                elem.MouseWheel += eventDelegate;
                return null;
            }
        }

        [Serializable]
        internal sealed class RemoveMouseWheelHandler : FSharpFunc<MouseWheelEventHandler, Unit> {
            public UIElement elem;

            internal RemoveMouseWheelHandler(UIElement elem) {
                this.elem = elem;
            }

            public override Unit Invoke(MouseWheelEventHandler eventDelegate) {
                elem.MouseWheel -= eventDelegate;
                return null;
            }
        }

        [Serializable]
        internal sealed class MouseWheelCallbackInvoker {
            public FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseWheelEventArgs, Unit>> callback;

            public MouseWheelCallbackInvoker(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseWheelEventArgs, Unit>> callback) {
                this.callback = callback;
            }

            internal void Invoke(object sender, System.Windows.Input.MouseWheelEventArgs args) {
                FSharpFunc<object, System.Windows.Input.MouseWheelEventArgs>.InvokeFast<Unit>(callback, sender, args);
            }
        }

        [Serializable]
        internal sealed class MouseWheelHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseWheelEventArgs, Unit>>, MouseWheelEventHandler> {
            internal MouseWheelHandlerFactory() {
            }

            public override MouseWheelEventHandler Invoke(FSharpFunc<object, FSharpFunc<System.Windows.Input.MouseWheelEventArgs, Unit>> callback) {
                return new MouseWheelEventHandler(new MouseWheelCallbackInvoker(callback).Invoke);
            }
        }

        [Serializable]
        internal sealed class MouseWheelSizeHandler : FSharpFunc<System.Windows.Input.MouseWheelEventArgs, Unit> {
            public DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars;

            internal MouseWheelSizeHandler(DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars) {
                this.pars = pars;
            }

            /// <summary>
            /// mouseWheelChangesSize is read on every wheel event, so toggling it takes effect
            /// immediately. Scrolling toward the user gives a negative Delta, for example -120, and
            /// calls penSizeUp. A positive Delta, or zero, calls penSizeDown.
            /// </summary>
            public override Unit Invoke(System.Windows.Input.MouseWheelEventArgs e) {
                if (pars.mouseWheelChangesSize.Value) {
                    if (e.Delta < 0) {
                        return pars.penSizeUp.Invoke(null);
                    }
                    return pars.penSizeDown.Invoke(null);
                }
                return null;
            }
        }

        /// <summary>
        /// A two-argument closure, so a caller passing an index and a point together avoids
        /// building a curried intermediate function.
        /// </summary>
        [Serializable]
        internal sealed class StylusPointTransformer : OptimizedClosures.FSharpFunc<int, StylusPoint, Unit> {
            public StylusPointCollection newStylusPoints;
            public Matrix stylusDeviceTransform;

            internal StylusPointTransformer(StylusPointCollection newStylusPoints, Matrix stylusDeviceTransform) {
                this.newStylusPoints = newStylusPoints;
                this.stylusDeviceTransform = stylusDeviceTransform;
            }

            /// <summary>
            /// Copies sp so that its other values, such as pressure, are kept, maps only X and Y
            /// through the device matrix, and writes the result back at index j. newStylusPoints
            /// must already hold more than j points. Example: with a matrix that scales by 2, a
            /// point at (10, 5) becomes (20, 10).
            /// </summary>
            public override Unit Invoke(int j, StylusPoint sp) {
                Point p = stylusDeviceTransform.Transform(new Point(sp.X, sp.Y));
                StylusPoint newPoint = sp;
                newPoint.X = p.X;
                newPoint.Y = p.Y;
                newStylusPoints[j] = newPoint;
                return null;
            }
        }
    }
