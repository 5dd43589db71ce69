/*
 * Side windows are closed on a delay, and side-menu buttons are wired up. CaptureContextAndSleep
 * records the caller's SynchronizationContext and waits 1000 ms. SwitchToUiContext then resumes on
 * that context and runs CloseSideWindows, which creates every lazy side window, appends each
 * window's content to the "windowContainerInner" grid, and then closes them all. For each
 * side-menu button, SideMenuSubscriber recolors it on hover and press and sizes it to fit its text
 * block. On mouse-up it runs the button's click and then hides the menu through the shared
 * visibility subject. HidePreviousWindow closes the window held in a shared ref cell and hides
 * "windowContainer".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using System.Threading;

using System.Reactive.Subjects;
using C = CrossPlatformUI;


/// <summary>
/// Implements the toolbar window using cross platform UI.
/// </summary>
public static partial class ToolbarWindowCrossPlatform
{
	/// <summary>
	/// Disposes all the windows
	/// </summary>
	internal sealed partial class CloseSideWindows : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		/// <summary>
		/// Looks up a named grid's children subject; Invoke only ever asks for
		/// "windowContainerInner".
		/// </summary>
		public FSharpFunc<string, BehaviorSubject<C.Content[]>> getGridChildren;
		/// <summary>
		/// Each of the four lazy windows is forced in Invoke, so any window not yet built is
		/// constructed at that point.
		/// </summary>
		public Lazy<SideWindows.SideWindow> settingsWindowController;
		public Lazy<SideWindows.SideWindow> helpWindow;
		public Lazy<SideWindows.SideWindow> upgradeWindow;
		public Lazy<SideWindows.SideWindow> aboutWindow;
		/// <summary>
		/// Used here only to produce the completed async that Invoke returns.
		/// </summary>
		public FSharpAsyncBuilder CloseBuilder;

		internal CloseSideWindows(
			FSharpFunc<string, BehaviorSubject<C.Content[]>> getGridChildren,
			Lazy<SideWindows.SideWindow> settingsWindowController, Lazy<SideWindows.SideWindow> helpWindow, Lazy<SideWindows.SideWindow> upgradeWindow, Lazy<SideWindows.SideWindow> aboutWindow,
			FSharpAsyncBuilder builder)
		{
			this.getGridChildren = getGridChildren;
			this.settingsWindowController = settingsWindowController;
			this.helpWindow = helpWindow;
			this.upgradeWindow = upgradeWindow;
			this.aboutWindow = aboutWindow;
			CloseBuilder = builder;
		}

		public override FSharpAsync<Unit> Invoke(Unit unit)
		{
			// The order is settings, help, about, upgrade, which differs from the field order and
			// fixes the order in which contents are appended.
			var windowsLazy = new List<Lazy<SideWindows.SideWindow>> { settingsWindowController, helpWindow, aboutWindow, upgradeWindow };

			// Add all the windows to the screen
			var allSideWindows = windowsLazy.Select(w => w.Value).ToList();
			var allSideWindowsContent = allSideWindows.Select(w => w.SideWindowContent).ToList();
			// All contents are added before any window is closed, and the children subject is
			// looked up afresh for every window.
			allSideWindowsContent.ForEach(x => C.addChild(getGridChildren.Invoke("windowContainerInner"), x));

			// Close / dispose all unused windows
			allSideWindows.ForEach(w => w.Close());

			// All the work above has already run synchronously by this point, so Zero just returns
			// an async that completes with unit.
			return CloseBuilder.Zero();
		}
	}

	/// <summary>
	/// This is the continuation after the sleep. It resumes on the captured context and then runs
	/// CloseSideWindows with the same windows and builder.
	/// </summary>
	[Serializable]
	internal sealed class SwitchToUiContext : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpFunc<string, BehaviorSubject<C.Content[]>> getGridChildren;
		public Lazy<SideWindows.SideWindow> settingsWindowController;
		public Lazy<SideWindows.SideWindow> helpWindow;
		public Lazy<SideWindows.SideWindow> upgradeWindow;
		public Lazy<SideWindows.SideWindow> aboutWindow;
		public FSharpAsyncBuilder SwitchBuilder;
		/// <summary>
		/// This is the context captured by CaptureContextAndSleep before its sleep began.
		/// </summary>
		public SynchronizationContext context;

		internal SwitchToUiContext(
			FSharpFunc<string, BehaviorSubject<C.Content[]>> getGridChildren,
			Lazy<SideWindows.SideWindow> settingsWindowController, Lazy<SideWindows.SideWindow> helpWindow, Lazy<SideWindows.SideWindow> upgradeWindow, Lazy<SideWindows.SideWindow> aboutWindow,
			FSharpAsyncBuilder builder, SynchronizationContext context)
		{
			this.getGridChildren = getGridChildren;
			this.settingsWindowController = settingsWindowController;
			this.helpWindow = helpWindow;
			this.upgradeWindow = upgradeWindow;
			this.aboutWindow = aboutWindow;
			SwitchBuilder = builder;
			this.context = context;
		}

		public override FSharpAsync<Unit> Invoke(Unit unit)
		{
			// Bind completes the context switch first, so the window work in CloseSideWindows runs
			// on the captured context and not on the thread the sleep resumed on.
			return SwitchBuilder.Bind(
				FSharpAsync.SwitchToContext(context),
				new CloseSideWindows(getGridChildren, settingsWindowController, helpWindow, upgradeWindow, aboutWindow, SwitchBuilder));
		}
	}

	/// <summary>
	/// We reset on a new frame
	/// </summary>
	[Serializable]
	internal sealed class CaptureContextAndSleep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public FSharpFunc<string, BehaviorSubject<C.Content[]>> getGridChildren;
		public Lazy<SideWindows.SideWindow> settingsWindowController;
		public Lazy<SideWindows.SideWindow> helpWindow;
		public Lazy<SideWindows.SideWindow> upgradeWindow;
		public Lazy<SideWindows.SideWindow> aboutWindow;
		public FSharpAsyncBuilder DelayBuilder;

		internal CaptureContextAndSleep(
			FSharpFunc<string, BehaviorSubject<C.Content[]>> getGridChildren,
			Lazy<SideWindows.SideWindow> settingsWindowController, Lazy<SideWindows.SideWindow> helpWindow, Lazy<SideWindows.SideWindow> upgradeWindow, Lazy<SideWindows.SideWindow> aboutWindow,
			FSharpAsyncBuilder builder)
		{
			this.getGridChildren = getGridChildren;
			this.settingsWindowController = settingsWindowController;
			this.helpWindow = helpWindow;
			this.upgradeWindow = upgradeWindow;
			this.aboutWindow = aboutWindow;
			DelayBuilder = builder;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			// Current is read when Invoke runs, which is before the sleep, because the sleep may
			// resume on a different thread.
			SynchronizationContext context = SynchronizationContext.Current;
			// This waits 1000 ms, then continues with SwitchToUiContext, passing along the context
			// captured above.
			return DelayBuilder.Bind(
				FSharpAsync.Sleep(1000),
				new SwitchToUiContext(getGridChildren, settingsWindowController, helpWindow, upgradeWindow, aboutWindow, DelayBuilder, context));
		}
	}

	/// <summary>
	/// Closes the previously open window and updates the view. 
	/// </summary>
	[Serializable]
	internal sealed class HidePreviousWindow : FSharpFunc<Unit, Unit>
	{
		public FSharpFunc<string, C.Container> getGridContainer;
		/// <summary>
		/// This is a shared mutable cell for the currently open side window. It is read here but
		/// never cleared, so it still refers to the closed window afterwards.
		/// </summary>
		public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;

		internal HidePreviousWindow(FSharpFunc<string, C.Container> getGridContainer, FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow)
		{
			this.getGridContainer = getGridContainer;
			this.previousWindow = previousWindow;
		}

		public override Unit Invoke(Unit unitVar0)
		{
			FSharpOption<SideWindows.SideWindow> previous = previousWindow.Value;
			// F# represents None as null, so this branch runs only when a window was recorded.
			if (previous != null)
			{
				previous.Value.Close();
			}

			// Make container non visible
			getGridContainer.Invoke("windowContainer").visible.OnNext(false);
			// F# unit is represented as null in C#, which is why every Unit-returning Invoke here
			// returns null.
			return null;
		}
	}

	/// <summary>
	/// An empty click action
	/// </summary>
	[Serializable]
	internal sealed class ButtonPressedToUnit : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit>
	{
		internal ButtonPressedToUnit()
		{
		}

		/// <summary>
		/// The pressed button is ignored.
		/// </summary>
		public override Unit Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons button)
		{
			return null;
		}
	}

	/// <summary>
	/// Mouse functions to set background as appropriate
	/// </summary>
	[Serializable]
	internal sealed class ButtonStateColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
	{
		/// <summary>
		/// Only element 0 of this subject's current array is used, and it must be a TextBlock.
		/// </summary>
		public BehaviorSubject<C.Content[]> gridChildren;
		public C.Container grid;
		public C.Color forNorm;
		public C.Color forHover;
		public C.Color forDown;
		public C.Color backNorm;
		public C.Color backHover;
		public C.Color backDown;

		internal ButtonStateColorUpdater(
			BehaviorSubject<C.Content[]> gridChildren, C.Container grid,
			C.Color forNorm, C.Color forHover, C.Color forDown,
			C.Color backNorm, C.Color backHover, C.Color backDown)
		{
			this.gridChildren = gridChildren;
			this.grid = grid;
			this.forNorm = forNorm;
			this.forHover = forHover;
			this.forDown = forDown;
			this.backNorm = backNorm;
			this.backHover = backHover;
			this.backDown = backDown;
		}

		public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
		{
			// Normal selects the normal colors and Hover the hover colors; every other state falls
			// through to the down colors. For example, a Down state sets the background to
			// backDown and the text to forDown.
			grid.background.OnNext(FSharpOption<C.Color>.Some(state.Equals(UIUtilsCrossPlatform.ButtonState.Normal) ? backNorm :
				state.Equals(UIUtilsCrossPlatform.ButtonState.Hover) ? backHover : backDown));
			C.Color forColor = state.Equals(UIUtilsCrossPlatform.ButtonState.Normal) ? forNorm :
				state.Equals(UIUtilsCrossPlatform.ButtonState.Hover) ? forHover : forDown;

			// Update the relevant components color based on forColor
			switch (gridChildren.Value[0])
			{
				// The foreground color goes to the first child only. An empty array fails at
				// Value[0], and a first child of any other kind throws MatchFailureException.
				case C.Content.TextBlock content:
					content.Item2.color.OnNext(forColor);
					break;
				default:
					throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\ToolbarWindowCrossPlatform.fs", 1553, 22);
			}

			return null;
		}
	}

	/// <summary>
	/// Binds the size of the grid to the test block in it
	/// </summary>
	[Serializable]
	internal sealed class GridWidthUpdater : FSharpFunc<Tuple<double, double>, Unit>
	{
		public C.Container grid;
		/// <summary>
		/// These are the text block's margins, captured once when the subscription is made.
		/// </summary>
		public double right;
		public double left;

		internal GridWidthUpdater(C.Container grid, double right, double left)
		{
			this.grid = grid;
			this.right = right;
			this.left = left;
		}

		public override Unit Invoke(Tuple<double, double> tupledArg)
		{
			// Only the measured width matters; the height in Item2 is discarded.
			double width = tupledArg.Item1, _ = tupledArg.Item2;

			// For example, a text width of 80 with a left margin of 10 and a right margin of 6
			// gives a grid width of 96.
			grid.width.OnNext(FSharpOption<double>.Some(width + left + right));
			return null;
		}
	}

	/// <summary>
	/// Empty mouse
	/// </summary>
	[Serializable]
	internal sealed class NoOpMouseHandler : FSharpFunc<C.MouseArgs, Unit>
	{
		internal NoOpMouseHandler()
		{
		}

		public override Unit Invoke(C.MouseArgs args)
		{
			return null;
		}
	}

	/// <summary>
	/// This runs func1 on the mouse args and feeds its unit result to func2, which is the same as
	/// the composition func1 &gt;&gt; func2.
	/// </summary>
	[Serializable]
	internal sealed class ComposedMouseHandler : FSharpFunc<C.MouseArgs, Unit>
	{
		public FSharpFunc<C.MouseArgs, Unit> func1;
		public FSharpFunc<Unit, Unit> func2;

		internal ComposedMouseHandler(FSharpFunc<C.MouseArgs, Unit> func1, FSharpFunc<Unit, Unit> func2)
		{
			this.func1 = func1;
			this.func2 = func2;
		}

		public override Unit Invoke(C.MouseArgs x)
		{
			return func2.Invoke(func1.Invoke(x));
		}
	}

	/// <summary>
	/// Pushes false to the side menu's visibility subject; that subject's subscribers react to it.
	/// </summary>
	[Serializable]
	internal sealed class HideSideMenu : FSharpFunc<Unit, Unit>
	{
		public BehaviorSubject<bool> sideMenuVisible;

		internal HideSideMenu(BehaviorSubject<bool> sideMenuVisible)
		{
			this.sideMenuVisible = sideMenuVisible;
		}

		public override Unit Invoke(Unit unit)
		{
			sideMenuVisible.OnNext(false);
			return null;
		}
	}

	/// <summary>
	/// This is the mouse-up handler for one side-menu entry, holding that entry's click action and
	/// the shared visibility subject.
	/// </summary>
	[Serializable]
	internal sealed class SideMenuMouseHandler
	{
		public BehaviorSubject<bool> sideMenuVisible;
		public FSharpFunc<Unit, Unit> click;

		public SideMenuMouseHandler(BehaviorSubject<bool> sideMenuVisible, FSharpFunc<Unit, Unit> click)
		{
			this.sideMenuVisible = sideMenuVisible;
			this.click = click;
		}

		internal void Invoke(C.MouseArgs args)
		{
			// The no-op handler discards the args, so the composition only runs click.
			FSharpFunc<C.MouseArgs, Unit> clickAction = new ComposedMouseHandler(new NoOpMouseHandler(), click);
			// The menu is hidden after the click action has run, not before it.
			new HideSideMenu(sideMenuVisible).Invoke(clickAction.Invoke(args));
		}
	}

	/// <summary>
	/// Functions to handle states associated with toolbar window buttons
	/// </summary>
	[Serializable]
	internal sealed class SideMenuSubscriber : FSharpFunc<
		Tuple<Tuple<C.Container, BehaviorSubject<C.Content[]>>,
			Tuple<Tuple<C.Color, C.Color, C.Color>, Tuple<C.Color, C.Color, C.Color>, FSharpFunc<Unit, Unit>>>,
		Unit>
	{
		// Used to handle disposing of all our created subscriptions
		public FSharpFunc<IDisposable, Unit> handleDis;
		public BehaviorSubject<bool> sideMenuVisible;

		internal SideMenuSubscriber(FSharpFunc<IDisposable, Unit> handleDis, BehaviorSubject<bool> sideMenuVisible)
		{
			this.handleDis = handleDis;
			this.sideMenuVisible = sideMenuVisible;
		}

		public override Unit Invoke(
			Tuple<Tuple<C.Container, BehaviorSubject<C.Content[]>>,
				Tuple<Tuple<C.Color, C.Color, C.Color>, Tuple<C.Color, C.Color, C.Color>, FSharpFunc<Unit, Unit>>> tupledArg)
		{
			// The argument is shaped ((grid, children), ((foreground normal, hover, down),
			// (background normal, hover, down), click)). The foreground triple is Item1 of the
			// second part and the background triple is Item2.
			var gridChildren = tupledArg.Item1.Item2;
			var grid = tupledArg.Item1.Item1;
			var backColors = tupledArg.Item2.Item2;
			var forColors = tupledArg.Item2.Item1;
			var click = tupledArg.Item2.Item3;

			// Mouse movement
			var forNorm = forColors.Item1;
			var forHover = forColors.Item2;
			var forDown = forColors.Item3;

			var backNorm = backColors.Item1;
			var backHover = backColors.Item2;
			var backDown = backColors.Item3;

			// This is the grid's stream of button states. Each change recolors the grid background
			// and its first child's text.
			var settingsInputStates = UIUtilsCrossPlatform.UIElementToButtonsStateObv(grid);
			UIUtilsCrossPlatform.robustSubscribe<UIUtilsCrossPlatform.ButtonState>(
				new ButtonStateColorUpdater(gridChildren, grid, forNorm, forHover, forDown, backNorm, backHover, backDown), settingsInputStates);

			// Bind width of grid to that of text block
			switch (gridChildren.Value[0])
			{
				case C.Content.TextBlock content:
					{
						// The margin is read once here, with Item1 as left and Item3 as right.
						// Later margin changes do not alter the width calculation, but text size
						// changes do.
						var margin = content.Item1.margin.Value;
						var right = margin.Item3;
						var left = margin.Item1;
						UIUtilsCrossPlatform.robustSubscribe<Tuple<double, double>>(new GridWidthUpdater(grid, right, left), content.Item2.expectedSize);
						break;
					}
				default:
					// As in ButtonStateColorUpdater, a first child that is not a TextBlock fails
					// here before the mouse-up handler is attached.
					throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\ToolbarWindowCrossPlatform.fs", 1561, 18);
			}

			// The mouse-up subscription goes to handleDis so it can be disposed along with the
			// other created subscriptions.
			return handleDis.Invoke(
				grid.mouseUp.Subscribe(new Action<C.MouseArgs>(new SideMenuMouseHandler(sideMenuVisible, click).Invoke)));
		}
	}

	[Serializable]
	internal sealed partial class AboutWindowOpener : FSharpFunc<Unit, Unit>
	{
		/// <summary>
		/// Holds the lazy about window and a curried opener that takes a side window and an
		/// optional argument.
		/// </summary>
		public Lazy<SideWindows.SideWindow> aboutWindow;
		public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;

		internal AboutWindowOpener(Lazy<SideWindows.SideWindow> aboutWindow, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow)
		{
			this.aboutWindow = aboutWindow;
			this.openSideWindow = openSideWindow;
		}
	}
}
