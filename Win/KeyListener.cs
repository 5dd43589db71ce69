using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows.Forms;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Gma.System.MouseKeyHook;

/// <summary>
/// The global keyboard listener, over the low-level hook of Gma.System.MouseKeyHook. The hook is
/// set on the thread that creates the listener, which must pump messages (the WPF UI thread does).
/// </summary>
public static class KeyListener
{
    /// <summary>
    /// listener gives (key, modifiers, needsModifier) for every key pressed anywhere: the modifiers
    /// held with it in the order Control, Alt, Shift, and true when none is held, so the key alone
    /// is no hotkey. Pressing a modifier key by itself gives nothing. dispose removes the hook.
    /// (C# allows no nested type named like its module, so the record is Listener.)
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Listener<Key>
    {
        public Listener(IObservable<Tuple<Key, FSharpList<Key>, bool>> listener, FSharpFunc<Unit, Unit> dispose)
        {
            this.listener = listener;
            this.dispose = dispose;
        }

        public IObservable<Tuple<Key, FSharpList<Key>, bool>> listener { get; }
        public FSharpFunc<Unit, Unit> dispose { get; }
    }

    internal static bool isModifierKey(Keys key)
    {
        switch (key)
        {
            case Keys.Shift: case Keys.ShiftKey: case Keys.LShiftKey: case Keys.RShiftKey:
            case Keys.Control: case Keys.ControlKey: case Keys.LControlKey: case Keys.RControlKey:
            case Keys.Alt: case Keys.Menu: case Keys.LMenu: case Keys.RMenu:
            case Keys.LWin: case Keys.RWin:
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// The modifier flags of KeyData as a list, in the order EventWiring.GetModifierKeys uses.
    /// </summary>
    internal static FSharpList<Keys> modifierList(Keys modifiers)
    {
        FSharpList<Keys> mods = FSharpList<Keys>.Empty;
        if ((modifiers & Keys.Shift) == Keys.Shift) mods = FSharpList<Keys>.Cons(Keys.Shift, mods);
        if ((modifiers & Keys.Alt) == Keys.Alt) mods = FSharpList<Keys>.Cons(Keys.Alt, mods);
        if ((modifiers & Keys.Control) == Keys.Control) mods = FSharpList<Keys>.Cons(Keys.Control, mods);
        return mods;
    }

    public static Listener<Key> createKeyListener<Key>()
    {
        IKeyboardMouseEvents events = Hook.GlobalEvents();
        Subject<Tuple<Key, FSharpList<Key>, bool>> pressed = new Subject<Tuple<Key, FSharpList<Key>, bool>>();
        KeyEventHandler keyDown = (sender, e) =>
        {
            if (isModifierKey(e.KeyCode))
                return;
            FSharpList<Keys> mods = modifierList(e.Modifiers);
            pressed.OnNext(new Tuple<Key, FSharpList<Key>, bool>(
                LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Key>(e.KeyCode),
                ListModule.Map(FSharpFunc<Keys, Key>.FromConverter(k => LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Key>(k)), mods),
                mods.IsEmpty));
        };
        events.KeyDown += keyDown;
        return new Listener<Key>(pressed, FuncConvert.FromAction<Unit>(_ =>
        {
            events.KeyDown -= keyDown;
            events.Dispose();
        }));
    }

    /// <summary>
    /// The start-up's hotkey registrar (IntialiseEpicPenParams.registerHotkey): given (up, down,
    /// enabled, suspended) and a hotkey subject, it calls down when the hotkey's key goes down with
    /// exactly its modifiers held (in any order), and up when that key is released, while the last
    /// enabled was true and the last suspended false. The subject is read at each key press, so a
    /// hotkey changed in the settings takes effect at once. Every hotkey shares one hook, set on
    /// the thread of the first registration, which must pump messages (the UI thread).
    /// </summary>
    public static readonly FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>, IObservable<bool>, IObservable<bool>>, FSharpFunc<BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, Unit>> registerHotkey =
        FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>, IObservable<bool>, IObservable<bool>>, FSharpFunc<BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, Unit>>.FromConverter(
            tupledArg => FuncConvert.FromAction<BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>>(
                hotKey => registerHotkeyOn(hotkeyEvents.Value, tupledArg.Item1, tupledArg.Item2, tupledArg.Item3, tupledArg.Item4, hotKey)));

    private static readonly Lazy<IKeyboardMouseEvents> hotkeyEvents = new Lazy<IKeyboardMouseEvents>(() => Hook.GlobalEvents());

    internal static void registerHotkeyOn(IKeyboardMouseEvents events, FSharpFunc<Unit, Unit> up, FSharpFunc<Unit, Unit> down, IObservable<bool> enabled, IObservable<bool> suspended, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>> hotKey)
    {
        FSharpRef<bool> isEnabled = new FSharpRef<bool>(false);
        FSharpRef<bool> isSuspended = new FSharpRef<bool>(false);
        // Set while the hotkey is down, so the key's auto-repeat calls down only once.
        FSharpRef<bool> isDown = new FSharpRef<bool>(false);
        UIUtilsCrossPlatform.robustSubscribe(FuncConvert.FromAction<bool>(a => isEnabled.contents = a), enabled);
        UIUtilsCrossPlatform.robustSubscribe(FuncConvert.FromAction<bool>(a => isSuspended.contents = a), suspended);
        events.KeyDown += (sender, e) =>
        {
            Tuple<Keys, FSharpList<Keys>, bool> hk = hotKey.Value;
            if (isDown.contents || !isEnabled.contents || isSuspended.contents || e.KeyCode != hk.Item1
                || hk.Item2.Aggregate(Keys.None, (acc, k) => acc | k) != e.Modifiers)
                return;
            isDown.contents = true;
            down.Invoke(null);
        };
        events.KeyUp += (sender, e) =>
        {
            if (!isDown.contents || e.KeyCode != hotKey.Value.Item1)
                return;
            isDown.contents = false;
            up.Invoke(null);
        };
    }
}
