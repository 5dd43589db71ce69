using System;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class ToolbarButtonUtilsCrossPlatform
{
    /// <summary>
    /// A locked tool pressed by a free user: the press is published, the menu is held on the
    /// button's index, and the marketing popup is shown for it.
    /// </summary>
    internal static void ShowLockedToolMarketing(FSharpFunc<ProButtonParams, Unit> showMarketingPopup, SubjectBase<MenuButtons> buttonPressed, SlideMenu slideMenu, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, Button button, ProButtonParams p)
    {
        buttonPressed.OnNext(slideMenu.MenuKind);
        showProToolMarketingIndexValue.OnNext(FSharpOption<int>.Some(ListModule.FindIndex<Button>(new ButtonFilter(button), slideMenu.ItemList)));
        showMarketingPopup.Invoke(p);
    }

    /// <summary>
    /// Selects the button's value in its slide menu.
    /// </summary>
    internal static void SelectButtonValue(SlideMenu slideMenu, Button button, Unit unitVar)
    {
        slideMenu.ValueSubject.OnNext(button.ValueOption);
    }

    /// <summary>
    /// Runs the button's own click action, if it has one.
    /// </summary>
    internal static void RunButtonClick(Button button, Unit unitVar)
    {
        if (button.ClickAction != null)
        {
            button.ClickAction.Value.Invoke(null);
        }
    }

    /// <summary>
    /// A press on a side-menu row button: selects its value in the row and runs its click action.
    /// </summary>
    internal static void SelectAndRun(SlideMenu menuRow, Button button, Unit unitVar)
    {
        SelectButtonValue(menuRow, button, unitVar);
        RunButtonClick(button, unitVar);
    }
}
