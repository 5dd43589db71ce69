/*
 * Builds toolbar pieces. One is a small square menu button laid out in a two-column grid, and
 * another is the option-wrapped Text tool button description. BuildMenuButton sets up a new
 * container by pushing size, position, color, tooltip and cursor into its observable properties.
 * It then hands each mouse subscription to the caller's disposal callback and appends the
 * container to the grid's children subject. CreateTextButton builds a tooltip observable tied to
 * the text hotkey, then packs it with the Text brush mode, button and menu bitmaps, and pro
 * parameters into a Button.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class ToolbarButtonsCrossPlatform
{
    public static FSharpFunc<T, T> CreateIdentityFunction<T>()
    {
        return new IdentityFunction<T>();
    }
    internal static void BuildMenuButton(FSharpFunc<IDisposable, Unit> handleDis, System.Reactive.Subjects.Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, bool isSideMenu, System.Reactive.Subjects.BehaviorSubject<CrossPlatformUI.Content[]> gridChildren, int i, ViewModel.Color color, Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content> tooltip, System.Reactive.Subjects.Subject<Unit> click)
    {
        var rect = CrossPlatformUI.createNewContainer();
        rect.width.OnNext(FSharpOption<double>.Some(15));
        rect.height.OnNext(FSharpOption<double>.Some(15));
        var xOffset = 0.0;
        // Odd indices go to the right column and even ones to the left; each pair shares a row.
        if (i % 2 == 1)
        {
            xOffset = 15;
        }
        // Integer division picks the row, so i=3 gives margin (15, 15, 0, 0), which is right
        // column, second row, and i=0 gives (0, 0, 0, 0).
        rect.margin.OnNext(new Tuple<double, double, double, double>(xOffset, i / 2 * 15, 0, 0));
        rect.background.OnNext(FSharpOption<CrossPlatformUI.Color>.Some(UIUtilsCrossPlatform.vmColToAbsCol(color)));
        rect.verticalAlignment.OnNext(CrossPlatformUI.VerticalAlignment.Top);
        rect.horozontalAlignment.OnNext(CrossPlatformUI.HorizontalAlignment.Left);
        rect.tooltip.OnNext(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>.Some(tooltip));
        rect.cursor.OnNext(FSharpOption<CrossPlatformUI.Cursor>.Some(CrossPlatformUI.Cursor.Hand));

        // Each subscription goes to handleDis so the caller owns its lifetime. Mouse down carries
        // the pressed-button subject, the side-menu flag and the click subject into the handler.
        handleDis.Invoke(rect.mouseDown.Subscribe(new MenuButtonMouseHandler(buttonPressed, isSideMenu, click).Invoke));
        // Mouse enter is wired to a handler that receives only the click subject.
        handleDis.Invoke(rect.mouseEnter.Subscribe(new LeftButtonDownHandler(click).Invoke));
        // The rectangle is wrapped as Content and appended to the grid's children subject, which
        // is how it becomes visible.
        CrossPlatformUI.addChild(gridChildren, CrossPlatformUI.Content.NewRectangle(rect));
    }

    internal static FSharpOption<ToolbarButtonUtilsCrossPlatform.Button> CreateTextButton<Key>(ViewModel.ToolsViewModel toolsViewModel, ViewModel.SettingsViewModel<Key> settingsViewModel, Images.ImageCache Images, FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, FSharpFunc<FSharpOption<System.Reactive.Subjects.BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>, IObservable<Tuple<string, FSharpOption<string>>>>> createTooltipObv, Unit unitVar)
    {
        // InvokeFast applies the curried tooltip factory to both arguments in one call: the text
        // tooltip strings and the text hotkey subject wrapped in Some.
        var text_tooltip = FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, FSharpOption<System.Reactive.Subjects.BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>>.InvokeFast<IObservable<Tuple<string, FSharpOption<string>>>>(createTooltipObv, UIStrings.Strings.tooltips_text, FSharpOption<System.Reactive.Subjects.BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>.Some(settingsViewModel.TextHotKey));

        object uiElemName = ViewModel.BrushMode.Text;
        // Have to explicity wrap it in an option since it gets inferred as just an object not an option
        Microsoft.FSharp.Core.FSharpOption<object> uiElemOption = FSharpOption<object>.Some(uiElemName);
        // The main bitmaps run normal, hover, click and selected. The menu tuple fills its fourth
        // slot with text_menu_click again. The result is always Some.
        return FSharpOption<ToolbarButtonUtilsCrossPlatform.Button>.Some(new ToolbarButtonUtilsCrossPlatform.Button(text_tooltip, null, uiElemOption, ToolbarButtonUtilsCrossPlatform.ButtonRenderInfo.NewButtonBitmaps(new Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage>(Images.getImageSource("text_button"), Images.getImageSource("text_button_hover"), Images.getImageSource("text_button_click"), Images.getImageSource("text_button_selected")), FSharpOption<Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage>>.Some(new Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage>(Images.getImageSource("text_menu"), Images.getImageSource("text_menu_hover"), Images.getImageSource("text_menu_click"), Images.getImageSource("text_menu_click")))), null, null, ToolbarButtonUtilsCrossPlatform.MenuButtons.PenTypeButton, FSharpOption<ToolbarButtonUtilsCrossPlatform.ProButtonParams>.Some(new ToolbarButtonUtilsCrossPlatform.ProButtonParams(toolsViewModel.isPro, 1, "text", UIStrings.Strings.settings_text, UIStrings.Strings.marketing_text, Images.getImageSource("text_button_selected_marketing")))));
    }
}
