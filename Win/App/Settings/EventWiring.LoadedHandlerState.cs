/*
 * Defines two F# function objects for the settings side window. One picks the first accepted entry
 * from a list of optional hot-key records. The other holds the window, its creation parameters,
 * the hot-key grid list and a key-combination subject in fields that its constructor sets. Both
 * derive from FSharpFunc, so F# code can call them like ordinary functions.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Forms;
using SideWindows;
using static ViewModel;

namespace App.Settings {

    internal static partial class EventWiring {

        internal sealed partial class FirstHotKeyGridFinder : FSharpFunc<IList<FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>>, FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>> {
            /// <summary>
            /// Takes the list as an IList and casts it to a sequence, so the F# Seq functions can
            /// walk it in order.
            /// </summary>
            public override FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>> Invoke(IList<FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>> o) {
                // TryFind stops at the first element that the OptionHasValue predicate accepts,
                // and Map runs OptionValueExtractor on that element only. An empty list, or one
                // where no element is accepted, gives None without calling the extractor.
                return OptionModule.Map<FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>, Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>(
                    new OptionValueExtractor(),
                    SeqModule.TryFind<FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>>(
                        new OptionHasValue(),
                        SeqModule.Cast<FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>>(o)
                    )
                );
            }
        }

        [Serializable]
        internal sealed partial class SettingsLoadedHandler : FSharpFunc<System.Windows.RoutedEventArgs, Unit> {
            public SettingsSideWindow @this;
            public CreateSettingsSideWindowParam<Keys> pars;
            /// <summary>
            /// Each entry pairs a WPF Grid with a subject holding a key, a key list and a flag, an
            /// optional boolean subject, and two lists of Lang values, one of them paired with
            /// strings.
            /// </summary>
            public FSharpList<Tuple<System.Windows.Controls.Grid, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpOption<BehaviorSubject<bool>>, FSharpList<Tuple<Lang, string>>, FSharpList<Lang>>> hotKeyGrids;
            /// <summary>
            /// A plain Subject has no starting value, unlike the grids' BehaviorSubjects. Each
            /// value it carries pairs a list of keys with a single key.
            /// </summary>
            public Subject<Tuple<FSharpList<Keys>, Keys>> validKeyComboPressed;

            /// <summary>
            /// Stores each argument by reference in the field with the same name, without checking
            /// any of them, so the handler and its caller share these objects.
            /// </summary>
            internal SettingsLoadedHandler(SettingsSideWindow @this, CreateSettingsSideWindowParam<Keys> pars, FSharpList<Tuple<System.Windows.Controls.Grid, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpOption<BehaviorSubject<bool>>, FSharpList<Tuple<Lang, string>>, FSharpList<Lang>>> hotKeyGrids, Subject<Tuple<FSharpList<Keys>, Keys>> validKeyComboPressed) {
                this.@this = @this;
                this.pars = pars;
                this.hotKeyGrids = hotKeyGrids;
                this.validKeyComboPressed = validKeyComboPressed;
            }
        }
    }
}
