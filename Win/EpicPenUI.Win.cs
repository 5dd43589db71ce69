/*
 * Sets up the Windows side of the pen toolbar. It builds a tray icon with a localized exit item,
 * plus a crash item in debug mode. It builds the cross-platform toolbar window from the view
 * models and Windows-specific factories, then shows it as a WPF window. A background thread runs a
 * global mouse hook that keeps the latest button-down in a shared cell, and tray click events
 * check that cell before invoking the toolbar's tray-click callback. Helpers supply hotkey text,
 * stream image decoding, a screenshot save dialog, embedded tray icons, rendered colour-dot images
 * and two XAML-backed classes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Gma.System.MouseKeyHook;

public static partial class EpicPenUI
{
  /// <summary>
  /// Returns the toolbar window's own uiScale subject, so its current value and later changes are
  /// the window's scale. The toolbar window is shown before returning, on the calling thread.
  /// </summary>
  public static BehaviorSubject<double> initialiseUI(ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<Keys> pars)
  {
    const string registryKey = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";
    bool isLight;
    try
    {
      // GetValue yields null when the key is absent, and the empty-string default when the value
      // is absent. Either makes the int cast throw, so the catch falls back to the light theme.
      isLight = (int)Microsoft.Win32.Registry.GetValue(registryKey, "SystemUsesLightTheme", "") == 1;
    }
    catch (Exception e)
    {
      isLight = true;
    }

    var exitEpicPenComponents = new System.ComponentModel.Container();
    var exitEpicPenMenu =
    new ContextMenu();

    var exitEpicPenMenuItem = new MenuItem();
    exitEpicPenMenuItem.Index = 0;
    var crashMenuItem = new MenuItem();
    crashMenuItem.Index = 1;
    void clickHotKeys(EventHandler eventDelegate) => exitEpicPenMenuItem.Click += eventDelegate;
    // Quitting is only requested through QuitClicked; the shutdown itself is left to that stream's
    // subscribers.
    clickHotKeys((_s, _e) => pars.toolsViewModel.QuitClicked.OnNext(null));

    void clickCrash(EventHandler eventDelegate) => crashMenuItem.Click += eventDelegate;
    // The exception is thrown inside the menu click handler, so it surfaces on the UI thread that
    // raised the click.
    clickCrash((_s, _e) => throw new Exception("User involked 'Crash Epic Pen' action"));

    // The crash item is only added to the menu when debugMode is set, though its text is still
    // assigned below.
    exitEpicPenMenu.MenuItems.AddRange(pars.debugMode ? new[] { exitEpicPenMenuItem, crashMenuItem } : new[] { exitEpicPenMenuItem });
    var exitEpicPenIcon = new NotifyIcon(exitEpicPenComponents);

    var offLightIcon = loadTrayIcon(pars, "systemTrayIcon_light.ico");
    var offDarkIcon = loadTrayIcon(pars, "systemTrayIcon_dark.ico");

    // The theme is read once at start-up: a light theme gets the dark icon and a dark theme the
    // light icon, for contrast.
    exitEpicPenIcon.Icon = isLight ? offDarkIcon : offLightIcon;

    exitEpicPenIcon.ContextMenu = exitEpicPenMenu;
    exitEpicPenIcon.Text = "Epic Pen";
    // Relabels the exit item on each language-map emission, so switching language takes effect
    // without a restart.
    UIUtilsCrossPlatform.robustSubscribe<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>>(
      FuncConvert.FromAction<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>>(
        getStr =>
        {
          exitEpicPenMenuItem.Text = getStr.Invoke(UIStrings.Strings.exitepicpen);
        }),
      UIUtilsCrossPlatform.langMap(pars.toolsViewModel.Lang)
    );
    crashMenuItem.Text = "[!] Crash Epic Pen [debug mode only]";
    exitEpicPenIcon.Visible = true;
    // Hiding the icon on AboutToQuit takes it out of the tray before the process exits.
    UIUtilsCrossPlatform.robustSubscribe<Unit>(
      FuncConvert.FromAction<Unit>(unitVar =>
      {
        exitEpicPenIcon.Visible = false;
      }),
      pars.toolsViewModel.AboutToQuit
    );

    // The tuple is (size, scale, c3, c4), and c4 is passed as the background and c3 as the dot.
    // Each image is rendered twice, at multiplier 1 and 2. Example: (16, 0.5, c3, c4) gives 16×16
    // and 32×32 pixel images, both 16 units wide.
    var trayIconImage = FuncConvert.FromFunc<Tuple<int, double, CrossPlatformUI.Color, CrossPlatformUI.Color>, CrossPlatformUI.BitmapImage>(
      tupledArg => new CrossPlatformUI.BitmapImage(
        (object)createTrayIconImage(pars, tupledArg.Item1, tupledArg.Item2, tupledArg.Item4, tupledArg.Item3, 1),
        (object)createTrayIconImage(pars, tupledArg.Item1, tupledArg.Item2, tupledArg.Item4, tupledArg.Item3, 2)));

    // createWindow returns a pair: the window content and the tray-click callback taken apart
    // below. The message-box function receives (title, text), and MessageBox.Show takes the text
    // first and the caption second.
    var toolbarWindow = ToolbarWindowCrossPlatform.createWindow<Keys>(
      new ToolbarWindowCrossPlatform.CreateWindowParams<Keys>(
        pars.epicPenUIViewModel,
        pars.toolsViewModel,
        pars.settingsViewModel,
        pars.aboutViewModel,
        pars.upgradeViewModel,
        pars.advertisingViewModel,
        FSharpOption<FSharpFunc<PopupCommon.CreateProToolMarketingPopupParams, PopupCommon.ProToolMarketingPopupController>>.Some(
          FuncConvert.FromFunc<PopupCommon.CreateProToolMarketingPopupParams, PopupCommon.ProToolMarketingPopupController>(
            popupParams => ProToolMarketingPopoup.createCreateProToolMarketingPopup(popupParams))),
        FSharpOption<FSharpFunc<PopupCommon.CreateAdvertisingPopupParams, PopupCommon.AdvertisingPopupController>>.Some(
          FuncConvert.FromFunc<PopupCommon.CreateAdvertisingPopupParams, PopupCommon.AdvertisingPopupController>(
            popupParams => AdvertisingPopup.createAdvertisingPopup(popupParams))),
        FuncConvert.FromFunc<SideWindows.CreateHelpSideWindowParam, SideWindows.SideWindow>(
          param => new SideWindowsCrossPlatform.HelpSideWindow(param)),
        FuncConvert.FromFunc<SideWindows.CreateSettingsSideWindowParam<Keys>, SideWindows.SideWindow>(
          param => new SideWindows.SettingsSideWindow(param)),
        FuncConvert.FromFunc<SideWindows.CreateAboutSideWindowParam, SideWindows.SideWindow>(
          param => new SideWindowsCrossPlatform.AboutSideWindow(param)),
        FuncConvert.FromFunc<SideWindows.CreateUpgradeSideWindowParam, SideWindows.SideWindow>(
          param => new SideWindows.UpgradeSideWindow(param)),
        FuncConvert.FromFunc<ColorPickerControlCommon.CreateColorPickerParams, FSharpRef<FSharpFunc<CrossPlatformUI.Color, Unit>>, ColorPickerControlCommon.ColourPickerController>(
          (colorPickerParams, colorPicked) => ColorPickerControl.createColorPicker(colorPickerParams, colorPicked)),
        new StreamResourceLoader(pars),
        true,
        true,
        false,
        trayIconImage,
        FuncConvert.FromAction<string>(url => UIUtilsWPF.openUrl(url)),
        FuncConvert.FromFunc<Tuple<Keys, FSharpList<Keys>, bool>, string>(hotkeyToString),
        true,
        true,
        true,
        true,
        true,
        true,
        pars.localStorageDir,
        pars.initialToolbarUIScaleHint,
        false,
        FuncConvert.FromAction<Tuple<string, string>>(
          tupledArg => System.Windows.Forms.MessageBox.Show(tupledArg.Item2, tupledArg.Item1)),
        new LocalFileResolver()
      )
    );

    var notifyIconClick = toolbarWindow.Item2;
    var content = toolbarWindow.Item1;
    // Only the Window case of the content is handled; any other case throws and stops start-up.
    if (!content.IsWindow)
    {
      throw new MatchFailureException("EpicPenUI.Win.fs", 247, 26);
    }
    // Item3 of the Window case carries the uiScale and makeTopMost subjects used at the end of
    // this method.
    var win = ((CrossPlatformUI.Content.Window)content).Item3;

    var mainToolbarWindowWPF = (System.Windows.Window)CrossPlatformUIToWPF.abstractToWPF(content, null);

    if (pars.toolsViewModel.debug)
    {
      // In debug mode, a language window is opened one second after start-up. The work is sent
      // through the toolbar window's dispatcher so the new window is created on that UI thread
      // rather than on the async worker.
      FSharpAsync.Start(
        ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
          FSharpAsync.Sleep(1000),
          FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>((unitVar) =>
          {
            mainToolbarWindowWPF.Dispatcher.Invoke(
              new Action(() =>
              {
                LangWindow.createLangWindow(
                  "Classic",
                  pars.toolsViewModel.Lang,
                  pars.toolsViewModel.isPro,
                  pars.toolsViewModel.HideProTools,
                  win.uiScale,
                  pars.toolsViewModel.expandedColors,
                  pars.advertisingViewModel.showAdvert
                ).Show();
              }));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
          })
        ),
        null
      );
    }

    // Shared between the hook thread, which writes it, and the tray click handler, which reads it.
    // It starts as None, which is null for an F# option.
    FSharpRef<FSharpOption<MouseEventExtArgs>> lastMouseClick = new FSharpRef<FSharpOption<MouseEventExtArgs>>(null);

    // The global hook gets a dedicated thread of its own, named so it can be told apart in a
    // debugger.
    FSharpAsync.Start(
      ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
        FSharpAsync.SwitchToNewThread(),
        FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>((unitVar) =>
        {
          Thread.CurrentThread.Name = string.Format("Mouse Listener Thread - {0}", "system tray icon");

          // The hook is created on this thread, so its callbacks depend on the message loop
          // started below.
          IKeyboardMouseEvents globalMouseClick = Hook.GlobalEvents();

          UIUtilsCrossPlatform.robustSubscribe<MouseEventExtArgs>(
            FuncConvert.FromAction<MouseEventExtArgs>(a =>
            {
              lastMouseClick.contents = FSharpOption<MouseEventExtArgs>.Some(a);
            }),
            FSharp.Control.Reactive.ObservableModule.map(
              FuncConvert.FromFunc<System.Reactive.EventPattern<object>, MouseEventExtArgs>(a => (MouseEventExtArgs)a.EventArgs),
              Observable.FromEventPattern(globalMouseClick, "MouseDownExt"))
          );
          // Dispatcher.Run pumps this thread's messages and blocks it, which keeps the hook
          // delivering. The Zero after it is reached only if that dispatcher shuts down.
          System.Windows.Threading.Dispatcher.Run();

          return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        })
      ),
      null
    );

    // Tray events are merged into (args, isDoubleClick, isMouseDown) tuples: MouseDown gives
    // (false, true), DoubleClick gives (true, false) and Click gives (false, false).
    UIUtilsCrossPlatform.robustSubscribe<Tuple<MouseEventArgs, bool, bool>>(
      FuncConvert.FromFunc<Tuple<MouseEventArgs, bool, bool>, Unit>(
        (arg) =>
        {
          var mouseEventArgs = arg.Item1;
          var isMouseDown = arg.Item3;

          // The predicate tests the tray event's button, not the hooked click's. A left tray event
          // therefore keeps whatever press the hook recorded last, and any other button yields
          // None.
          var leftClick = OptionModule.Filter(
            FuncConvert.FromFunc<MouseEventExtArgs, bool>(args => mouseEventArgs.Button == MouseButtons.Left),
            lastMouseClick.contents
          );
          var extArgToUse = OptionModule.Map(
            FuncConvert.FromFunc<MouseEventExtArgs, System.Windows.Point>(args => new System.Windows.Point(args.Location.X, args.Location.Y)),
            leftClick
          );

          // Nothing happens until the hook has recorded at least one press. The mapped point is
          // only checked for presence, and returning null returns Unit.
          if (extArgToUse == null)
            return null;
          // Tray mouse-down events are dropped, so only left Click and DoubleClick events reach
          // the toolbar callback.
          if (isMouseDown)
            return null;
          return notifyIconClick.Invoke(null);
        }
      ),
      Observable.Merge(
        Observable.Merge(
          FSharp.Control.Reactive.ObservableModule.map(
            FuncConvert.FromFunc<System.Reactive.EventPattern<object>, Tuple<MouseEventArgs, bool, bool>>(o => Tuple.Create((MouseEventArgs)o.EventArgs, false, true)),
            Observable.FromEventPattern(exitEpicPenIcon, "MouseDown")),
          FSharp.Control.Reactive.ObservableModule.map(
            FuncConvert.FromFunc<System.Reactive.EventPattern<object>, Tuple<MouseEventArgs, bool, bool>>(o => Tuple.Create((MouseEventArgs)o.EventArgs, true, false)),
            Observable.FromEventPattern(exitEpicPenIcon, "DoubleClick"))),
        FSharp.Control.Reactive.ObservableModule.map(
          FuncConvert.FromFunc<System.Reactive.EventPattern<object>, Tuple<MouseEventArgs, bool, bool>>(o => Tuple.Create((MouseEventArgs)o.EventArgs, false, false)),
          Observable.FromEventPattern(exitEpicPenIcon, "Click"))
      )
    );

    // "Start on Windows login": the program stands in the current user's Run key while the setting
    // is on, under its own file name.
    UIUtilsCrossPlatform.robustSubscribe<bool>(
      FuncConvert.FromAction<bool>(startOnLogin =>
      {
        // The value name is the executable's name without extension, so renaming the executable
        // leaves any old entry behind under the old name.
        string name = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
        // CreateSubKey opens the Run key, or creates it if it is absent, and the using block
        // closes it after each change.
        using (var run = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run"))
        {
          // The path is quoted so a path containing spaces is read as one command. DeleteValue
          // with false does nothing when no entry exists, so turning the setting off twice is
          // harmless.
          if (startOnLogin)
            run.SetValue(name, "\"" + Application.ExecutablePath + "\"");
          else
            run.DeleteValue(name, false);
        }
      }),
      pars.settingsViewModel.StartOnWindowsLogin);

    // Shown only after every subscription is wired, so early tray clicks are not lost; then raised
    // above the ink windows, which are topmost too.
    mainToolbarWindowWPF.Show();
    win.makeTopMost.OnNext(null);

    // Returns the same subject the window uses, not a copy of its value.
    return win.uiScale;
  }

  /// <summary>
  /// Gives the text for one key in a hotkey. Number-row and numpad digits give the same character,
  /// and the OEM keys give their printed symbol.
  /// </summary>
  private static string keyToString(Keys key)
  {
    switch (key)
    {
      case Keys.Tab: return "tab";
      case Keys.D0: case Keys.NumPad0: return "0";
      case Keys.D1: case Keys.NumPad1: return "1";
      case Keys.D2: case Keys.NumPad2: return "2";
      case Keys.D3: case Keys.NumPad3: return "3";
      case Keys.D4: case Keys.NumPad4: return "4";
      case Keys.D5: case Keys.NumPad5: return "5";
      case Keys.D6: case Keys.NumPad6: return "6";
      case Keys.D7: case Keys.NumPad7: return "7";
      case Keys.D8: case Keys.NumPad8: return "8";
      case Keys.D9: case Keys.NumPad9: return "9";
      case Keys.OemSemicolon: return ";";
      case Keys.Oemplus: return "+";
      case Keys.Oemcomma: return ",";
      case Keys.OemMinus: return "-";
      case Keys.OemPeriod: return ".";
      case Keys.OemOpenBrackets: return "[";
      case Keys.OemCloseBrackets: return "]";
      case Keys.OemBackslash: return "\\";
      // Only the Control modifier flag is renamed; keys such as ControlKey or ShiftKey fall
      // through to the default.
      case Keys.Control: return "ctrl";
      // Other keys use their enum name in lower case: Keys.F5 gives "f5" and Keys.ShiftKey gives
      // "shiftkey".
      default: return key.ToString().ToLowerInvariant();
    }
  }

  /// <summary>
  /// Modifiers come first, in list order, and the key comes last; the bool does not affect the
  /// text.
  /// </summary>
  private static string hotkeyToString(Tuple<Keys, FSharpList<Keys>, bool> hotkey)
  {
    var mods = hotkey.Item2;
    var key = hotkey.Item1;
    // Example: (Keys.S, [Keys.Control], false) gives "ctrl + s", and with no modifiers just "s".
    return string.Join(" + ", mods.Concat(new[] { key }).Select(keyToString));
  }

  internal sealed partial class StreamResourceLoader : FSharpFunc<Tuple<string, Stream>, object>
  {
    public ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<Keys> pars;

    internal StreamResourceLoader(ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<Keys> pars)
    {
      this.pars = pars;
    }

    /// <summary>
    /// The image format converter: an image file's stream (named by the file) becomes a WPF
    /// BitmapImage, read at once and frozen so any thread may use it.
    /// </summary>
    public override object Invoke(Tuple<string, Stream> tupledArg)
    {
      var bitmap = new System.Windows.Media.Imaging.BitmapImage();
      bitmap.BeginInit();
      // OnLoad makes EndInit read the whole stream, so the caller may close the stream once Invoke
      // returns; the file name in the tuple is not read.
      bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
      bitmap.StreamSource = tupledArg.Item2;
      bitmap.EndInit();
      bitmap.Freeze();
      return bitmap;
    }
  }

  internal sealed partial class LocalFileResolver : FSharpFunc<Tuple<string, string>, FSharpOption<FSharpResult<FileStream, string>>>
  {
    internal LocalFileResolver()
    {
    }

    /// <summary>
    /// Asks where to save a screenshot (title, file description): None when the dialog is
    /// cancelled, the new file's stream, or the error met creating it.
    /// </summary>
    public override FSharpOption<FSharpResult<FileStream, string>> Invoke(Tuple<string, string> tupledArg)
    {
      var dialog = new Microsoft.Win32.SaveFileDialog();
      dialog.Title = tupledArg.Item1;
      // The filter has the form "description|*.png", so only PNG files are offered, and DefaultExt
      // adds ".png" when the user types no extension.
      dialog.Filter = tupledArg.Item2 + "|*.png";
      dialog.DefaultExt = ".png";
      // ShowDialog returns a nullable bool, so both false and null count as cancel and give None.
      if (dialog.ShowDialog() != true)
        return null;
      try
      {
        // FileMode.Create overwrites an existing file. The caller owns the returned stream and
        // must dispose it.
        return FSharpOption<FSharpResult<FileStream, string>>.Some(FSharpResult<FileStream, string>.NewOk(new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write)));
      }
      catch (Exception e)
      {
        // Errors such as denied access or a locked file come back as Error with the exception's
        // message, not as a thrown exception.
        return FSharpOption<FSharpResult<FileStream, string>>.Some(FSharpResult<FileStream, string>.NewError(e.Message));
      }
    }
  }

  /// <summary>
  /// A tray icon embedded in this assembly under its file name.
  /// </summary>
  private static System.Drawing.Icon loadTrayIcon(ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<Keys> pars, string fileName)
  {
    // The resource name must match the file name exactly. The stream is disposed once the Icon has
    // been constructed from it.
    using (var stream = typeof(EpicPenUI).Assembly.GetManifestResourceStream(fileName))
    {
      return new System.Drawing.Icon(stream);
    }
  }

  /// <summary>
  /// The toolbar's colour-dot image: a square size units wide filled with the background colour,
  /// with a centred dot of the dot colour whose diameter is scale times the size. It has size times
  /// resolutionMultiplier pixels, at the DPI that keeps it size units wide.
  /// </summary>
  private static object createTrayIconImage(ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<Keys> pars, int size, double scale, CrossPlatformUI.Color background, CrossPlatformUI.Color dot, int resolutionMultiplier)
  {
    // Example: size 16 with multiplier 2 gives a 32×32 bitmap at 192 DPI, which still measures 16
    // units at 96 units per inch.
    int pixels = size * resolutionMultiplier;
    var visual = new System.Windows.Media.DrawingVisual();
    using (var context = visual.RenderOpen())
    {
      context.DrawRectangle(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(background.A, background.R, background.G, background.B)), null, new System.Windows.Rect(0.0, 0.0, size, size));
      // The drawing is in units, not pixels. With size 16 and scale 0.5 the radius is 4, centred
      // at (8, 8), and a scale of 1 gives a dot that touches the square's edges.
      double radius = size * scale / 2.0;
      context.DrawEllipse(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(dot.A, dot.R, dot.G, dot.B)), null, new System.Windows.Point(size / 2.0, size / 2.0), radius, radius);
    }
    // Pbgra32 is premultiplied alpha, so translucent background or dot colours blend correctly
    // when rendered.
    var bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap(pixels, pixels, 96.0 * resolutionMultiplier, 96.0 * resolutionMultiplier, System.Windows.Media.PixelFormats.Pbgra32);
    bitmap.Render(visual);
    // Freezing lets the bitmap be used from threads other than the one that rendered it.
    bitmap.Freeze();
    return bitmap;
  }

  /// <summary>
  /// A Viewbox whose content comes from penIcon.xaml, loaded when the control is constructed.
  /// </summary>
  [Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDocAttribute("Viewbox defined in penIcon.xaml")]
  public class PenIconControl : System.Windows.Controls.Viewbox, System.Windows.Markup.IComponentConnector
  {

    // The InitializeComponent method is called in the constructor.
    private bool __components_initialized = false;


    public PenIconControl()
    {
      ((System.Windows.Markup.IComponentConnector)this).InitializeComponent();
    }


    [Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDocAttribute("Gets the Path named logoPath")]
    public System.Windows.Shapes.Path logoPath
    {
      get
      {
        // Finds the element named logoPath on each access; it is not cached.
        return (FsXaml.MemberAccessor.GetNamedMember<System.Windows.Shapes.Path>(this, "logoPath"));
      }
    }


    /// <summary>
    /// The flag makes the XAML load happen only once per instance, even if InitializeComponent is
    /// called again.
    /// </summary>
    void System.Windows.Markup.IComponentConnector.InitializeComponent()
    {
      if (!__components_initialized)
      {
        __components_initialized = true;
        FsXaml.InjectXaml.@from("penIcon.xaml", true, this);
      }
    }

    /// <summary>
    /// Left empty: penIcon.xaml's content is reached by name through logoPath, not through
    /// connection ids.
    /// </summary>
    void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
    {
    }

  }

  /// <summary>
  /// The WPF Application object, whose resources and settings come from App.xaml, loaded when it is
  /// constructed.
  /// </summary>
  [Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDocAttribute("Application defined in App.xaml")]
  public class App : System.Windows.Application, System.Windows.Markup.IComponentConnector
  {

    // The InitializeComponent method is called in the constructor.
    private bool __components_initialized = false;


    public App()
    {
      ((System.Windows.Markup.IComponentConnector)this).InitializeComponent();
    }


    /// <summary>
    /// As with PenIconControl, the flag keeps App.xaml from being loaded more than once per
    /// instance.
    /// </summary>
    void System.Windows.Markup.IComponentConnector.InitializeComponent()
    {
      if (!__components_initialized)
      {
        __components_initialized = true;
        FsXaml.InjectXaml.@from("App.xaml", true, this);
      }
    }

    /// <summary>
    /// Left empty, so no connection ids are handled for this class.
    /// </summary>
    void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
    {
    }

  }
}
