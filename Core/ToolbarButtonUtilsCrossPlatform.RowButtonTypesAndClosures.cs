/*
 * Models toolbar row buttons and supplies the small function objects that connect them to UI
 * containers and subjects. A Button holds its tooltip stream, optional submenu stream, value,
 * render info, selection stream, click handler, menu kind and optional pro parameters. A SlideMenu
 * groups Buttons around a shared value subject, an optional toggle and optional scroll handlers.
 * RowButton is a two-case union over SlideMenu and Button, and RowButtonInfo wraps one. The
 * function classes turn strings or flag pairs into (text, optional subtext) tooltip pairs, write
 * such pairs into two text blocks, and push visibility, margin offsets, clicks and menu kinds into
 * containers or subjects.
 */
using System;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static CrossPlatformUI;
using static ViewModel;

public static partial class ToolbarButtonUtilsCrossPlatform
{
  public sealed partial class Button : IComparable
  {
    /// <summary>
    /// Stores every argument unchanged with no null checks, so the FSharpOption parameters use null
    /// for None and a Some value otherwise.
    /// </summary>
    public Button(IObservable<Tuple<string, FSharpOption<string>>> tooltip, 
      FSharpOption<IObservable<Tuple<string, FSharpOption<string>>>> toolTipSubMenu, 
      FSharpOption<object> value, 
      ButtonRenderInfo render, 
      FSharpOption<IObservable<bool>> selected, 
      FSharpOption<FSharpFunc<Unit, Unit>> handleClick, 
      MenuButtons buttonType,
      FSharpOption<ProButtonParams> proButton)
    {
      this.TooltipStream = tooltip;
      this.SubMenuStream = toolTipSubMenu;
      this.ValueOption = value;
      this.RenderInfo = render;
      this.SelectedStream = selected;
      this.ClickAction = handleClick;
      this.MenuKind = buttonType;
      this.ProParams = proButton;
    }

    public override string ToString()
    {
        // Renders the whole object through F# structured formatting ("%+A"), the same scheme the
        // other ToString overrides here use.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Button, string>, Unit, string, string, Button>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Equality looks only at the tooltip field, so two buttons with the same tooltip stream are
    /// equal whatever their other members hold; anything that is not a Button is never equal.
    /// </summary>
    public override bool Equals(object yobj)
    {
      Button button = yobj as Button;
      if (button != null)
      {
        return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<IObservable<Tuple<string, FSharpOption<string>>>>(this.tooltip, button.tooltip);
      }
      return false;
    }

    /// <summary>
    /// Hashes the same single field that Equals compares, which keeps equal buttons in the same
    /// hash bucket.
    /// </summary>
    public override int GetHashCode()
    {
      return LanguagePrimitives.HashCompare.GenericHashIntrinsic<IObservable<Tuple<string, FSharpOption<string>>>>(this.tooltip);
    }

    /// <summary>
    /// Orders buttons by the hash codes of their tooltip objects, so the order follows those hashes
    /// rather than tooltip text, and two buttons whose tooltip hashes match compare as 0.
    /// </summary>
    int IComparable.CompareTo(object yobj)
    {
      Button button = yobj as Button;
      if (button != null)
      {
        int hashCode1 = this.tooltip.GetHashCode();
        int hashCode2 = button.tooltip.GetHashCode();
        if (hashCode1 < hashCode2)
          return -1;
        return hashCode1 > hashCode2 ? 1 : 0;
      }
      // A null argument or any non-Button also fails the type test above and lands here.
      throw new ArgumentException("cannot compare values of different types", nameof (yobj));
    }
  }

  [CompilationMapping(SourceConstructFlags.ObjectType)]
  [Serializable]
  public sealed class SlideMenu 
  {
    internal MenuButtons MenuKind;
    internal FSharpList<Button> ItemList;
    /// <summary>
    /// A BehaviorSubject keeps the latest value option and replays it to each new subscriber, so
    /// late subscribers still see the current selection.
    /// </summary>
    internal BehaviorSubject<FSharpOption<object>> ValueSubject;
    internal FSharpOption<FSharpFunc<Unit, Unit>> ToggleAction;
    internal IObservable<bool> SelectedStream;
    /// <summary>
    /// A pair of parameterless handlers, present only when the menu reacts to scrolling; the public
    /// handleScoll property exposes it under that spelling.
    /// </summary>
    internal FSharpOption<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>>> ScrollHandlers;

    public MenuButtons buttonType { get { return this.MenuKind; } }
    public FSharpList<Button> buttons { get { return this.ItemList; } }
    public BehaviorSubject<FSharpOption<object>> value { get { return this.ValueSubject; } }
    public FSharpOption<FSharpFunc<Unit, Unit>> toggle { get { return this.ToggleAction; } }
    public IObservable<bool> selected { get { return this.SelectedStream; } }
    public FSharpOption<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>>> handleScoll { get { return this.ScrollHandlers; } }

    public SlideMenu(MenuButtons buttonType,
      FSharpList<Button> buttons, 
      BehaviorSubject<FSharpOption<object>> value, 
      FSharpOption<FSharpFunc<Unit, Unit>> toggle, 
      IObservable<bool> selected,
      FSharpOption<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>>> handleScoll)
    {
      this.MenuKind = buttonType;
      this.ItemList = buttons;
      this.ValueSubject = value;
      this.ToggleAction = toggle;
      this.SelectedStream = selected;
      this.ScrollHandlers = handleScoll;
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SlideMenu, string>, Unit, string, string, SlideMenu>("%+A")).Invoke(this);
    }
  }

  [CompilationMapping(SourceConstructFlags.SumType)]
  [Serializable]
  public abstract class RowButton
  {
    /// <summary>
    /// The internal constructor means only the nested SlideMenu and NormalButton cases below can
    /// derive from RowButton.
    /// </summary>
    internal RowButton()
    {
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static RowButton NewSlideMenu(ToolbarButtonUtilsCrossPlatform.SlideMenu item)
    {
      return new RowButton.SlideMenu(item);
    }

    public bool IsSlideMenu
    {
      get
      {
        return this is RowButton.SlideMenu;
      }
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static RowButton NewNormalButton(Button item)
    {
      return new RowButton.NormalButton(item);
    }

    public bool IsNormalButton
    {
      get
      {
        return this is RowButton.NormalButton;
      }
    }

    public int Tag
    {
      get
      {
        // Tag is 0 for the SlideMenu case and 1 for the NormalButton case, matching the case
        // indices in the CompilationMapping attributes.
        return this is RowButton.NormalButton ? 1 : 0;
      }
    }

    internal object __DebugDisplay()
    {
      // Uses the "%+0.8A" format for the debugger display so that deeply nested buttons and lists
      // stay short in the debugger.
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<RowButton, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<RowButton, string>, Unit, string, string, RowButton>("%+A")).Invoke(this);
    }

    [Serializable]
    [DebuggerTypeProxy(typeof (RowButton.SlideMenuDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class SlideMenu : RowButton
    {
      internal readonly ToolbarButtonUtilsCrossPlatform.SlideMenu item;

      internal SlideMenu(ToolbarButtonUtilsCrossPlatform.SlideMenu item)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public ToolbarButtonUtilsCrossPlatform.SlideMenu Item
      {
        get
        {
          return this.item;
        }
      }
    }

    [Serializable]
    [DebuggerTypeProxy(typeof (RowButton.NormalButtonDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class NormalButton : RowButton
    {
      internal readonly Button item;

      internal NormalButton(Button item)
      {
        this.item = item;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Button Item
      {
        get
        {
          return this.item;
        }
      }
    }

    /// <summary>
    /// The debugger proxy shows only Item and hides the wrapped case object, so inspecting a
    /// SlideMenu case goes straight to its payload.
    /// </summary>
    internal class SlideMenuDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal RowButton.SlideMenu _obj;

      [DebuggerNonUserCode]
      public SlideMenuDebugView(RowButton.SlideMenu obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public ToolbarButtonUtilsCrossPlatform.SlideMenu Item
      {
        get
        {
          return this._obj.item;
        }
      }
    }

    internal class NormalButtonDebugView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal RowButton.NormalButton _obj;

      [DebuggerNonUserCode]
      public NormalButtonDebugView(RowButton.NormalButton obj)
      {
        this._obj = obj;
      }

      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public Button Item
      {
        get
        {
          return this._obj.item;
        }
      }
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public sealed class RowButtonInfo
  {
    /// <summary>
    /// Holds the RowButton union value as given, either case, with no copying or validation.
    /// </summary>
    internal RowButton Wrapped;

    public RowButton Button
    {
      get
      {
        return this.Wrapped;
      }
    }

    public RowButtonInfo(RowButton button)
    {
      this.Wrapped = button;
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<RowButtonInfo, string>, Unit, string, string, RowButtonInfo>("%+A")).Invoke(this);
    }
  }

  [Serializable]
  internal sealed class LowerCaseFunc : FSharpFunc<string, string>
  {
    internal LowerCaseFunc()
    {
    }

    public override string Invoke(string str)
    {
      // Lower-cases with the current culture, because ToLower() is called with no culture
      // argument; a null string throws.
      return str.ToLower();
    }
  }

  [Serializable]
  internal sealed class LocalizeFunc : FSharpFunc<Lang, string>
  {
    public FSharpList<Tuple<Lang, string>> str;

    internal LocalizeFunc(FSharpList<Tuple<Lang, string>> str)
    {
      this.str = str;
    }

    public override string Invoke(Lang lang)
    {
      // Picks the string for the requested language from the captured (language, text) list
      // through UIStrings.getString.
      return UIStrings.getString(lang, this.str);
    }
  }

  [Serializable]
  internal sealed class WrapWithEmptySubtext : FSharpFunc<string, Tuple<string, FSharpOption<string>>>
  {
    internal WrapWithEmptySubtext()
    {
    }

    public override Tuple<string, FSharpOption<string>> Invoke(string str)
    {
      // Pairs the text with None, which TooltipUpdater treats as no subtext and so collapses the
      // second text block.
      return new Tuple<string, FSharpOption<string>>(str, null);
    }
  }

  [Serializable]
  internal sealed class SubtextFromPairFunc : FSharpFunc<Tuple<string, Tuple<bool, string>>, Tuple<string, FSharpOption<string>>>
  {
    internal SubtextFromPairFunc()
    {
    }

    /// <summary>
    /// The tuple layout is (subtext, (show, text)). For example ("beta", (true, "Open")) gives
    /// ("Open", Some "beta"), while ("beta", (false, "Open")) gives ("Open", None).
    /// </summary>
    public override Tuple<string, FSharpOption<string>> Invoke(Tuple<string, Tuple<bool, string>> tupledArg)
    {
      string subtext = tupledArg.Item1;
      bool showSubtext = tupledArg.Item2.Item1;
      string text = tupledArg.Item2.Item2;
      FSharpOption<string> optionalSubtext = showSubtext ? FSharpOption<string>.Some(subtext) : null;
      return new Tuple<string, FSharpOption<string>>(text, optionalSubtext);
    }
  }

  [Serializable]
  internal sealed class TooltipUpdater : FSharpFunc<Tuple<string, FSharpOption<string>>, Unit>
  {
    public Container textBlock1Container;
    public TextBlock textBlock1;
    public Container textBlock2Container;
    public TextBlock textBlock2;

    internal TooltipUpdater(Container textBlock1Container, TextBlock textBlock1, Container textBlock2Container, TextBlock textBlock2)
    {
      this.textBlock1Container = textBlock1Container;
      this.textBlock1 = textBlock1;
      this.textBlock2Container = textBlock2Container;
      this.textBlock2 = textBlock2;
    }

    /// <summary>
    /// Always writes the main text first. None collapses the second block to height 0, hides it and
    /// clears the first block's margin. For example ("Open", Some "beta") shows "(beta)", sets the
    /// height to None so the block takes its natural height, shows it, and gives the first block a
    /// margin of 2 in its last component.
    /// </summary>
    public override Unit Invoke(Tuple<string, FSharpOption<string>> tupledArg)
    {
      string text = tupledArg.Item1;
      FSharpOption<string> subtext = tupledArg.Item2;
      this.textBlock1.text.OnNext(text);
      if (subtext == null)
      {
        this.textBlock2Container.height.OnNext(FSharpOption<double>.Some(0.0));
        this.textBlock2Container.visible.OnNext(false);
        this.textBlock1Container.margin.OnNext(new Tuple<double, double, double, double>(0.0, 0.0, 0.0, 0.0));
        // Returning null is the F# Unit value, and the same holds for the other Unit-returning
        // Invoke methods here.
        return null;
      }
      this.textBlock2.text.OnNext("(" + subtext.Value + ")");
      this.textBlock2Container.height.OnNext(null);
      this.textBlock2Container.visible.OnNext(true);
      this.textBlock1Container.margin.OnNext(new Tuple<double, double, double, double>(0.0, 0.0, 0.0, 2.0));
      return null;
    }
  }

  [Serializable]
  internal sealed class VisibilityToggler : FSharpFunc<bool, Unit>
  {
    public Container button;

    internal VisibilityToggler(Container button)
    {
      this.button = button;
    }

    public override Unit Invoke(bool shouldHide)
    {
      // The flag means hide, so true publishes visible = false and false publishes visible = true.
      this.button.visible.OnNext(!shouldHide);
      return null;
    }
  }

  [Serializable]
  internal sealed class MarginOffsetSetter : FSharpFunc<double, Unit>
  {
    public Container button;

    internal MarginOffsetSetter(Container button)
    {
      this.button = button;
    }

    public override Unit Invoke(double offset)
    {
      // Puts offset minus 16 into the second margin component and 0 into the rest; an offset of 40
      // gives 24, and 10 gives -6.
      this.button.margin.OnNext(new Tuple<double, double, double, double>(0.0, offset - 16.0, 0.0, 0.0));
      return null;
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ClickForwarder
  {
    public FSharpFunc<Unit, Unit> handleClick;

    public ClickForwarder(FSharpFunc<Unit, Unit> handleClick)
    {
      this.handleClick = handleClick;
    }

    /// <summary>
    /// Ignores the mouse arguments and invokes the captured handler with the Unit value.
    /// </summary>
    internal void Invoke(MouseArgs args)
    {
      this.handleClick.Invoke(null);
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class ButtonPressForwarder
  {
    public SubjectBase<MenuButtons> buttonPressed;
    public Button normalButton;

    public ButtonPressForwarder(SubjectBase<MenuButtons> buttonPressed, Button normalButton)
    {
      this.buttonPressed = buttonPressed;
      this.normalButton = normalButton;
    }

    internal void Invoke(MouseArgs args)
    {
      // Reads MenuKind each time it is called and publishes it to the subject, so subscribers
      // learn which kind of button was pressed rather than which instance.
      this.buttonPressed.OnNext(this.normalButton.MenuKind);
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed partial class ButtonPressContext
  {
    /// <summary>
    /// Holds the same pair of captured values as ButtonPressForwarder, the target subject and the
    /// button whose MenuKind is published.
    /// </summary>
    public SubjectBase<MenuButtons> buttonPressed;
    public Button normalButton;
  }
}
