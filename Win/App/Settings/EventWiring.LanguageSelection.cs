/*
 * Function objects that drive the language picker and a few related controls in the settings side
 * window. Each is an FSharpFunc subclass or a closure adapter whose fields carry the window and
 * the shared parameters. For each Lang union case it is given, a factory adds a ComboBoxItem
 * tagged with that Lang and subscribes a label updater to the combined system-language and
 * chosen-language streams, so the item is relabelled when either stream changes. Choosing an item
 * pushes its tagged Lang into pars.lang, and a separate updater maps a Lang back to an item index
 * to keep the selection in step. Further small functions update the language heading, the
 * activation controls and the scale of the drop-down popup, and the subscriber, unsubscriber and
 * adapter types let SelectionChanged and Loaded be attached and detached through F# functions.
 */
using FSharp.Control.Reactive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using SideWindows;
using static ViewModel;
using static UIStrings;
using Keys = System.Windows.Forms.Keys;

namespace App.Settings
{
    /// <summary>
    /// 関数群として使用されている型
    /// </summary>
    internal static partial class EventWiring
    {
        /// <summary>
        /// Sets both activation controls from one flag: true shows the activation text and the
        /// deactivate button, and false collapses both so they take no layout space.
        /// </summary>
        [Serializable]
        internal sealed class ActivationVisibilityUpdater : FSharpFunc<bool, Unit>
        {
            /// <summary>
            /// Window whose settingsWindow children this function toggles; it must be assigned
            /// before Invoke, as no constructor sets it.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsSideWindow @this;

            public override Unit Invoke(bool a)
            {
                @this.settingsWindow.activationTextBlock.Visibility = (a ? Visibility.Visible : Visibility.Collapsed);
                @this.settingsWindow.deactivateButton.Visibility = (a ? Visibility.Visible : Visibility.Collapsed);
                // F# represents unit as null, so null is this function's unit result; the other
                // Unit-returning classes here do the same.
                return null;
            }
        }

        /// <summary>
        /// Wraps a one-argument string function and forwards each call unchanged; it is the second
        /// stage returned by StringFuncCurry.
        /// </summary>
        [Serializable]
        internal sealed class StringFuncApplier : FSharpFunc<string, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> Inner;

            [DebuggerNonUserCode]
            internal StringFuncApplier(FSharpFunc<string, string> inner)
            {
                this.Inner = inner;
            }

            public override string Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Feeds the first string to a curried two-string function and wraps the partial result in
        /// StringFuncApplier, so InvokeFast with two strings yields Inner applied to both.
        /// </summary>
        [Serializable]
        internal sealed class StringFuncCurry : FSharpFunc<string, FSharpFunc<string, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> Inner;

            [DebuggerNonUserCode]
            internal StringFuncCurry(FSharpFunc<string, FSharpFunc<string, string>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, string> Invoke(string text)
            {
                FSharpFunc<string, string> inner = Inner.Invoke(text);
                return new EventWiring.StringFuncApplier(inner);
            }
        }

        /// <summary>
        /// Relabels one language item with its name from the chosen-language lookup, adding the
        /// system-language lookup in parentheses only when this item is the system language and a
        /// different language is chosen.
        /// </summary>
        [Serializable]
        internal sealed class ComboBoxItemLanguageUpdater : FSharpFunc<Tuple<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, FSharpFunc<FSharpList<Tuple<Lang, string>>, string>>, Unit>
        {
            /// <summary>
            /// Shared settings parameters; systemLang and lang are read for their current Value on
            /// each call, not taken from the tuple.
            /// </summary>
            public CreateSettingsSideWindowParam<Keys> pars;

            /// <summary>
            /// Language this item stands for; it selects which list of language names is passed to
            /// the lookups.
            /// </summary>
            public Lang value;

            public ComboBoxItem comboBox;

            [DebuggerNonUserCode]
            internal ComboBoxItemLanguageUpdater(CreateSettingsSideWindowParam<Keys> pars, Lang value, ComboBoxItem comboBox)
            {
                this.pars = pars;
                this.value = value;
                this.comboBox = comboBox;
            }

            /// <summary>
            /// The tuple holds two lookups that each pick one string from a list of (Lang, string)
            /// pairs: the first for the system language, the second for the chosen UI language.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, FSharpFunc<FSharpList<Tuple<Lang, string>>, string>> tupledArg)
            {
                FSharpFunc<FSharpList<Tuple<Lang, string>>, string> inSystemLang = tupledArg.Item1;
                FSharpFunc<FSharpList<Tuple<Lang, string>>, string> inChosenLang = tupledArg.Item2;
                FSharpList<Tuple<Lang, string>> language;
                switch (value.Tag)
                {
                    case Lang.Tags.JA:
                        language = Strings.settings_languages_japanese;
                        break;
                    case Lang.Tags.KO:
                        language = Strings.settings_languages_korean;
                        break;
                    case Lang.Tags.PT:
                        language = Strings.settings_languages_portuguese;
                        break;
                    case Lang.Tags.ES:
                        language = Strings.settings_languages_spanish;
                        break;
                    case Lang.Tags.RU:
                        language = Strings.settings_languages_russian;
                        break;
                    case Lang.Tags.TR:
                        language = Strings.settings_languages_turkish;
                        break;
                    case Lang.Tags.ZH:
                        language = Strings.settings_languages_chinese;
                        break;
                    case Lang.Tags.DE:
                        language = Strings.settings_languages_german;
                        break;
                    case Lang.Tags.FR:
                        language = Strings.settings_languages_french;
                        break;
                    case Lang.Tags.NL:
                        language = Strings.settings_languages_dutch;
                        break;
                    // English and any tag not named above use the English name list.
                    default:
                        language = Strings.settings_languages_English;
                        break;
                }
                // Curried %s%s formatter; through StringFuncCurry, InvokeFast with the name and
                // the suffix concatenates them.
                FSharpFunc<string, FSharpFunc<string, string>> concatFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s%s"));
                EventWiring.StringFuncCurry concat = new EventWiring.StringFuncCurry(concatFormat);
                string name = inChosenLang.Invoke(language);
                string suffix;
                // Example: with system JA and chosen DE, the JA item shows the chosen-language
                // lookup of its list, then " - (", the system-language lookup and ")"; other items
                // show only the first part, and with DE chosen on a DE system no item has a
                // suffix.
                if (value.Equals(pars.systemLang.Value, LanguagePrimitives.GenericEqualityComparer)
                    && !pars.lang.Value.Equals(pars.systemLang.Value, LanguagePrimitives.GenericEqualityComparer))
                {
                    suffix = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>(" - (%s)")).Invoke(inSystemLang.Invoke(language));
                }
                else
                {
                    suffix = "";
                }
                // InvokeFast applies both strings at once; an empty suffix leaves the name as it
                // is.
                comboBox.Content = FSharpFunc<string, string>.InvokeFast(concat, name, suffix);
                return null;
            }
        }

        /// <summary>
        /// Called once per Lang union case: creates a ComboBoxItem tagged with the case value,
        /// appends it to the language combo box and keeps its label current through a
        /// ComboBoxItemLanguageUpdater subscription.
        /// </summary>
        [Serializable]
        internal sealed class LanguageItemFactory : FSharpFunc<UnionCaseInfo, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsSideWindow @this;

            /// <summary>
            /// Supplies the systemLang and lang streams that the label subscription combines.
            /// </summary>
            public CreateSettingsSideWindowParam<Keys> pars;

            public override Unit Invoke(UnionCaseInfo info)
            {
                // Builds the case value with no field values, so only cases that carry no data can
                // be passed in; the result is then unboxed to Lang.
                Lang value = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Lang>(FSharpValue.MakeUnion(info, new object[0], null));
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                // The raw case name is the label only until the combined stream first emits, which
                // with combineLatest happens after both systemLang and lang have produced a value.
                comboBoxItem.Content = info.Name;
                comboBoxItem.Tag = value;
                int i = @this.settingsWindow.langugaeComboBox.Items.Add(comboBoxItem);
                EventWiring.ComboBoxItemLanguageUpdater labelUpdater = new EventWiring.ComboBoxItemLanguageUpdater(pars, value, comboBoxItem);
                // Each later emission of either language stream re-runs the label updater with the
                // latest pair of lookups.
                IDisposable subscription = UIUtilsCrossPlatform.robustSubscribe(labelUpdater, ObservableModule.combineLatest(UIUtilsCrossPlatform.langMap(pars.systemLang), UIUtilsCrossPlatform.langMap(pars.lang)));
                return null;
            }
        }

        /// <summary>
        /// Predicate that is true for every Lang case except T0, so T0 is dropped from any sequence
        /// it filters.
        /// </summary>
        [Serializable]
        internal sealed class IsNonDefaultLanguageFilter : FSharpFunc<UnionCaseInfo, bool>
        {
            [DebuggerNonUserCode]
            internal IsNonDefaultLanguageFilter()
            {
            }

            /// <summary>
            /// Rebuilds the field-less case value the same way LanguageItemFactory does before
            /// comparing it with T0.
            /// </summary>
            public override bool Invoke(UnionCaseInfo info)
            {
                Lang language = LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Lang>(FSharpValue.MakeUnion(info, new object[0], null));
                Lang t = Lang.T0;
                return !language.Equals(t, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Closure that compares a captured Lang with its argument by F# structural equality; it is
        /// the search predicate when finding a language's combo box index.
        /// </summary>
        [Serializable]
        internal sealed class LanguageEqualityPredicate : FSharpFunc<Lang, bool>
        {
            public Lang Language;

            [DebuggerNonUserCode]
            internal LanguageEqualityPredicate(Lang language)
            {
                Language = language;
            }

            public override bool Invoke(Lang y)
            {
                return Language.Equals(y, LanguagePrimitives.GenericEqualityComparer);
            }
        }

        /// <summary>
        /// Reads an item's Lang back from its Tag, the value LanguageItemFactory stored there.
        /// </summary>
        [Serializable]
        internal sealed class ComboBoxItemToLanguage : FSharpFunc<ComboBoxItem, Lang>
        {
            [DebuggerNonUserCode]
            internal ComboBoxItemToLanguage()
            {
            }

            /// <summary>
            /// Unboxing throws if the Tag holds a value of another type.
            /// </summary>
            public override Lang Invoke(ComboBoxItem item)
            {
                return LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Lang>(item.Tag);
            }
        }

        /// <summary>
        /// Selects the combo box item whose Tag equals the given Lang, so the picker follows the
        /// language passed in.
        /// </summary>
        [Serializable]
        internal sealed class SelectedLanguageIndexUpdater : FSharpFunc<Lang, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsSideWindow @this;

            public override Unit Invoke(Lang language)
            {
                // Items are cast to ComboBoxItem, mapped to their tagged Lang and searched in
                // order; the first match wins if a language appears twice, and a non-ComboBoxItem
                // makes the cast throw once the search reaches it.
                FSharpOption<int> index = SeqModule.TryFindIndex(new EventWiring.LanguageEqualityPredicate(language), SeqModule.Map(new EventWiring.ComboBoxItemToLanguage(), SeqModule.Cast<ComboBoxItem>(@this.settingsWindow.langugaeComboBox.Items)));
                // No match gives -1, which in WPF clears the selection instead of throwing.
                int selectedIndex = (index != null) ? index.Value : (-1);
                @this.settingsWindow.langugaeComboBox.SelectedIndex = selectedIndex;
                return null;
            }
        }

        /// <summary>
        /// Attaches a given SelectionChanged handler to the captured combo box;
        /// SelectionChangedUnsubscriber detaches it only when given an equal delegate.
        /// </summary>
        [Serializable]
        internal sealed class SelectionChangedSubscriber : FSharpFunc<SelectionChangedEventHandler, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ComboBox eventTarget;

            [DebuggerNonUserCode]
            internal SelectionChangedSubscriber(ComboBox eventTarget)
            {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(SelectionChangedEventHandler eventDelegate)
            {
                eventTarget.SelectionChanged += eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Detaches a SelectionChanged handler; a delegate not equal to one already attached leaves
        /// the event unchanged.
        /// </summary>
        [Serializable]
        internal sealed class SelectionChangedUnsubscriber : FSharpFunc<SelectionChangedEventHandler, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ComboBox eventTarget;

            [DebuggerNonUserCode]
            internal SelectionChangedUnsubscriber(ComboBox eventTarget)
            {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(SelectionChangedEventHandler eventDelegate)
            {
                eventTarget.SelectionChanged -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Holds a curried F# callback and exposes it as an (object, SelectionChangedEventArgs)
        /// method so it can back a SelectionChangedEventHandler delegate.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SelectionChangedHandlerAdapter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<object, FSharpFunc<SelectionChangedEventArgs, Unit>> callback;

            public SelectionChangedHandlerAdapter(FSharpFunc<object, FSharpFunc<SelectionChangedEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }

            /// <summary>
            /// Passes sender and args to the curried callback in one InvokeFast call.
            /// </summary>
            internal void Invoke(object sender, SelectionChangedEventArgs args)
            {
                FSharpFunc<object, SelectionChangedEventArgs>.InvokeFast(callback, sender, args);
            }
        }

        /// <summary>
        /// Turns a curried callback into a new SelectionChangedEventHandler; each call builds a
        /// fresh adapter, so handlers from two separate calls are not equal and one cannot detach
        /// the other.
        /// </summary>
        [Serializable]
        internal sealed class SelectionChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<SelectionChangedEventArgs, Unit>>, SelectionChangedEventHandler>
        {
            [DebuggerNonUserCode]
            internal SelectionChangedHandlerFactory()
            {
            }

            public override SelectionChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<SelectionChangedEventArgs, Unit>> callback)
            {
                return new SelectionChangedEventHandler(new EventWiring.SelectionChangedHandlerAdapter(callback).Invoke);
            }
        }

        /// <summary>
        /// Pushes the Lang of the selected item into pars.lang, so choosing in the picker sets the
        /// chosen language.
        /// </summary>
        [Serializable]
        internal sealed class LanguageSelectionChangedHandler : FSharpFunc<SelectionChangedEventArgs, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsSideWindow @this;

            public CreateSettingsSideWindowParam<Keys> pars;

            public override Unit Invoke(SelectionChangedEventArgs args)
            {
                // Reads SelectedItem from the combo box rather than from the event args, so the
                // value is the selection at the moment the handler runs.
                object selectedItem = @this.settingsWindow.langugaeComboBox.SelectedItem;
                ComboBoxItem comboBoxItem = selectedItem as ComboBoxItem;
                // When the selection is cleared, for example by index -1, SelectedItem is null and
                // nothing is published.
                if (comboBoxItem != null)
                {
                    pars.lang.OnNext(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<Lang>(comboBoxItem.Tag));
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Same forwarding wrapper as StringFuncApplier; this one is the second stage of
        /// StringFuncCurryAlt.
        /// </summary>
        [Serializable]
        internal sealed class StringFuncApplierAlt : FSharpFunc<string, string>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> Inner;

            [DebuggerNonUserCode]
            internal StringFuncApplierAlt(FSharpFunc<string, string> inner)
            {
                this.Inner = inner;
            }

            public override string Invoke(string text)
            {
                return Inner.Invoke(text);
            }
        }

        /// <summary>
        /// Same currying as StringFuncCurry but returning StringFuncApplierAlt;
        /// LanguageLabelUpdater uses it for its two-part format.
        /// </summary>
        [Serializable]
        internal sealed class StringFuncCurryAlt : FSharpFunc<string, FSharpFunc<string, string>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> Inner;

            [DebuggerNonUserCode]
            internal StringFuncCurryAlt(FSharpFunc<string, FSharpFunc<string, string>> inner)
            {
                this.Inner = inner;
            }

            public override FSharpFunc<string, string> Invoke(string text)
            {
                FSharpFunc<string, string> inner = Inner.Invoke(text);
                return new EventWiring.StringFuncApplierAlt(inner);
            }
        }

        /// <summary>
        /// Sets the language heading: the chosen-language label alone when it matches the system
        /// language, otherwise followed by the system-language label in parentheses.
        /// </summary>
        [Serializable]
        internal sealed class LanguageLabelUpdater : FSharpFunc<Tuple<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, Tuple<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, Tuple<Lang, Lang>>>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsSideWindow @this;

            /// <summary>
            /// The nested tuple is (system lookup, (chosen lookup, (systemLang, chosenLang))); the
            /// Lang pair at the end decides which form the heading takes.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, Tuple<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, Tuple<Lang, Lang>>> tupledArg)
            {
                FSharpFunc<FSharpList<Tuple<Lang, string>>, string> inSystemLang = tupledArg.Item1;
                Tuple<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, Tuple<Lang, Lang>> inChosenLangAndLangs = tupledArg.Item2;
                Lang systemLang = inChosenLangAndLangs.Item2.Item1;
                Lang chosenLang = inChosenLangAndLangs.Item2.Item2;
                FSharpFunc<FSharpList<Tuple<Lang, string>>, string> inChosenLang = inChosenLangAndLangs.Item1;
                TextBlock textBlock = @this.settingsWindow.languageTextBlock;
                string text;
                if (chosenLang.Equals(systemLang, LanguagePrimitives.GenericEqualityComparer))
                {
                    text = inChosenLang.Invoke(Strings.settings_langugae);
                }
                else
                {
                    // Example: chosen FR on a JA system gives the chosen-language lookup of
                    // settings_langugae, then " - (", the system-language lookup and ")".
                    FSharpFunc<string, FSharpFunc<string, string>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s - (%s)"));
                    text = FSharpFunc<string, string>.InvokeFast(new EventWiring.StringFuncCurryAlt(format), inChosenLang.Invoke(Strings.settings_langugae), inSystemLang.Invoke(Strings.settings_langugae));
                }
                textBlock.Text = text;
                return null;
            }
        }

        /// <summary>
        /// Rescales the language drop-down popup to counter the UI scale when pars.may2019Update is
        /// set.
        /// </summary>
        [Serializable]
        internal sealed class PopupScaleUpdater : FSharpFunc<Tuple<RoutedEventArgs, double>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsSideWindow @this;

            public CreateSettingsSideWindowParam<Keys> pars;

            public override Unit Invoke(Tuple<RoutedEventArgs, double> tupledArg)
            {
                RoutedEventArgs args = tupledArg.Item1;
                double uiScale = tupledArg.Item2;
                // With the flag on the scale is the inverse of the UI scale, e.g. 1.25 gives 0.8
                // and 2.0 gives 0.5; with it off the scale stays 1.0. A uiScale of 0 gives an
                // infinite scale.
                double scale = pars.may2019Update ? (1.0 / uiScale) : 1.0;
                Unit result;
                try
                {
                    // Looks up the template part named Popup; if there is no template or no such
                    // part, this line or the property set below throws and the catch turns that
                    // into doing nothing.
                    Popup popup = (Popup)@this.settingsWindow.langugaeComboBox.Template.FindName("Popup", @this.settingsWindow.langugaeComboBox);
                    ((UIElement)popup).RenderTransform = new ScaleTransform(scale, scale);
                    ((UIElement)popup).InvalidateVisual();
                    result = null;
                }
                catch (Exception)
                {
                    // Any exception is swallowed, so a missing popup leaves its scale unchanged
                    // and the caller sees a normal return.
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// Attaches a Loaded handler to the captured combo box item; ComboBoxItemLoadedUnsubscriber
        /// removes it when given an equal delegate.
        /// </summary>
        [Serializable]
        internal sealed class ComboBoxItemLoadedSubscriber : FSharpFunc<RoutedEventHandler, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ComboBoxItem eventTarget;

            [DebuggerNonUserCode]
            internal ComboBoxItemLoadedSubscriber(ComboBoxItem eventTarget)
            {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(RoutedEventHandler eventDelegate)
            {
                eventTarget.Loaded += eventDelegate;
                return null;
            }
        }

        [Serializable]
        internal sealed class ComboBoxItemLoadedUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ComboBoxItem eventTarget;

            [DebuggerNonUserCode]
            internal ComboBoxItemLoadedUnsubscriber(ComboBoxItem eventTarget)
            {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(RoutedEventHandler eventDelegate)
            {
                eventTarget.Loaded -= eventDelegate;
                return null;
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class RoutedCallbackAdapter
        {
            /// <summary>
            /// Curried callback that takes the sender first and then the RoutedEventArgs.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
        }
    }
}
