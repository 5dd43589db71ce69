/*
 * Builds a WPF settings dialog and binds its controls to reactive subjects for language, pro mode,
 * hiding pro tools, UI scale and expanded colors, plus a subject that signals an advert request.
 * createLangWindow loads the XAML-backed LangDialog and fills the language combo box from the
 * cases of the Lang union. It then connects each subject to its control, and each control's events
 * back to its subject. Subject-to-control paths pass through DistinctUntilChanged, so a repeated
 * value is not written to the control again.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using FsXaml;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using static ViewModel;

using static UIUtilsCrossPlatform;

public static class LangWindow
{
    /// <summary>
    /// Window whose layout is loaded at runtime from LangWindow.xaml; its controls are looked up by
    /// name, not generated as fields.
    /// </summary>
    public class LangDialog : Window, IComponentConnector
    {
        /// <summary>
        /// Guards the XAML injection so it runs only once, even if InitializeComponent is called
        /// again.
        /// </summary>
        private bool componentsInitialized;

        public LangDialog()
        {
            ((IComponentConnector)this).InitializeComponent();
        }

        void IComponentConnector.InitializeComponent()
        {
            if (!componentsInitialized)
            {
                componentsInitialized = true;
                InjectXaml.@from("LangWindow.xaml", true, this);
            }
        }

        /// <summary>
        /// Left empty because named elements are found by lookup in the properties below, not wired
        /// through connection ids.
        /// </summary>
        void IComponentConnector.Connect(int connectionId, object target)
        {
        }

        /// <summary>
        /// Each property repeats the by-name lookup on every access, so these strings must match
        /// the element names in LangWindow.xaml.
        /// </summary>
        public Button showAdvertbutton => MemberAccessor.GetNamedMember<Button>(this, "showAdvertbutton");
        public CheckBox expandedColorsCheckBox => MemberAccessor.GetNamedMember<CheckBox>(this, "expandedColorsCheckBox");
        public CheckBox hideProToolsCheckBox => MemberAccessor.GetNamedMember<CheckBox>(this, "hideProToolsCheckBox");
        public CheckBox isProCheckBox => MemberAccessor.GetNamedMember<CheckBox>(this, "isProCheckBox");
        public TextBlock uiScaleTextblock => MemberAccessor.GetNamedMember<TextBlock>(this, "uiScaleTextblock");
        public Slider uiScaleSlider => MemberAccessor.GetNamedMember<Slider>(this, "uiScaleSlider");
        public ComboBox langComboBox => MemberAccessor.GetNamedMember<ComboBox>(this, "langComboBox");
        public Grid rootGrid => MemberAccessor.GetNamedMember<Grid>(this, "rootGrid");
    }

    public static LangDialog createLangWindow(
        string title,
        BehaviorSubject<Lang> lang,
        BehaviorSubject<bool> isPro,
        BehaviorSubject<bool> hideProTools,
        BehaviorSubject<double> uiScale,
        BehaviorSubject<bool> expandedColors,
        Subject<Unit> showAdvert
        )
    {
        var langDialog = new LangDialog();
        langDialog.Title = title;
        // Each Lang union case becomes an item that shows the case name and holds the case value
        // in Tag. MakeUnion gets no field values, so this assumes every case has no fields.
        var langOptions = FSharpType.GetUnionCases(typeof(Lang), null).Select(uc =>
        {
            var cbi = new ComboBoxItem();
            cbi.Content = uc.Name;
            cbi.Tag = FSharpValue.MakeUnion(uc, new object[] { }, null);
            return cbi;
        });
        // The Select above is lazy; the ComboBoxItems are actually created here as the sequence is
        // enumerated.
        foreach (var x in langOptions)
            langDialog.langComboBox.Items.Add(x);
        // Preselects the item whose tag equals the current language. First throws if no case
        // matches lang.Value.
        langDialog.langComboBox.SelectedItem = langDialog.langComboBox.Items.SourceCollection.Cast<ComboBoxItem>().First(cbi => ((Lang)cbi.Tag).Equals(lang.Value));

        var langComboBox = langDialog.langComboBox;
        // On a user selection, sends the selected item's tag into lang. The tag is read from
        // SelectedItem, not from the event args.
        CommonExtensions.AddToObservable(
            Observable.FromEvent<SelectionChangedEventHandler, SelectionChangedEventArgs>(
                h => (s, e) => h(e),
                h => langComboBox.SelectionChanged += h,
                h => langComboBox.SelectionChanged -= h),
            FuncConvert.FromAction(new Action<SelectionChangedEventArgs>(args => { lang.OnNext((Lang)((ComboBoxItem)langDialog.langComboBox.SelectedItem).Tag); })));

        var showAdvertbutton = langDialog.showAdvertbutton;
        // Each click pushes null into showAdvert, because null is the F# unit value.
        CommonExtensions.AddToObservable(
            Observable.FromEvent<RoutedEventHandler, RoutedEventArgs>(
                h => (s, e) => h(e),
                h => showAdvertbutton.Click += h,
                h => showAdvertbutton.Click -= h),
            FuncConvert.FromAction(new Action<RoutedEventArgs>(x => { showAdvert.OnNext(null); }))
            );


        /** Subscriptions */

        IDisposable disposable =
           robustSubscribe(
                FuncConvert.FromAction(new Action<Lang>(newLang => langDialog.langComboBox.SelectedIndex = SeqModule.FindIndex(FuncConvert.FromFunc<ComboBoxItem, bool>(item => ((Lang)item.Tag).Equals(newLang)), langDialog.langComboBox.Items.Cast<ComboBoxItem>()))),
                Observable.DistinctUntilChanged(lang));

        // Writes isPro changes into the check box. The lang subscription above works the same way:
        // it moves the combo box to the index of the item whose tag equals the new language.
        disposable =
             subscribeOnThread(
                FuncConvert.FromAction(new Action<bool>(isChecked => langDialog.isProCheckBox.IsChecked = isChecked)),
                Observable.DistinctUntilChanged(isPro));

        var isProCheckBox = langDialog.isProCheckBox;
        // Merges Checked and Unchecked into one stream, so both ticking and unticking reach the
        // subject.
        var isProChanges =
            Observable.FromEvent<RoutedEventHandler, RoutedEventArgs>(
                h => (s, e) => h(e),
                h => isProCheckBox.Checked += h,
                h => isProCheckBox.Checked -= h).
                Merge(Observable.FromEvent<RoutedEventHandler, RoutedEventArgs>(
                    h => (s, e) => h(e),
                    h => isProCheckBox.Unchecked += h,
                    h => isProCheckBox.Unchecked -= h));

        // Reading IsChecked.Value assumes the check box is never in the null, indeterminate state.
        disposable =
            robustSubscribe(FuncConvert.FromAction(new Action<RoutedEventArgs>(args => isPro.OnNext(langDialog.isProCheckBox.IsChecked.Value))), isProChanges);

        // Same pattern as isPro: subject changes set the check box, and check box events feed the
        // subject.
        disposable =
             subscribeOnThread(
                FuncConvert.FromAction(new Action<bool>(isChecked => langDialog.hideProToolsCheckBox.IsChecked = isChecked)),
                Observable.DistinctUntilChanged(hideProTools));

        var hideProToolsCheckBox = langDialog.hideProToolsCheckBox;
        var hideProToolsChanges =
            Observable.FromEvent<RoutedEventHandler, RoutedEventArgs>(
                h => (s, e) => h(e),
                h => hideProToolsCheckBox.Checked += h,
                h => hideProToolsCheckBox.Checked -= h).
                Merge(Observable.FromEvent<RoutedEventHandler, RoutedEventArgs>(
                    h => (s, e) => h(e),
                    h => hideProToolsCheckBox.Unchecked += h,
                    h => hideProToolsCheckBox.Unchecked -= h));

        disposable =
            robustSubscribe(FuncConvert.FromAction(new Action<RoutedEventArgs>(args => hideProTools.OnNext(langDialog.hideProToolsCheckBox.IsChecked.Value))), hideProToolsChanges);

        // Shows the scale on both the slider and its label. InvariantCulture keeps the period as
        // decimal separator, so 1.25 reads "1.25" in any locale.
        disposable =
             subscribeOnThread(
                FuncConvert.FromAction(new Action<double>(scale =>
                {
                    langDialog.uiScaleSlider.Value = scale;
                    langDialog.uiScaleTextblock.Text = scale.ToString(System.Globalization.CultureInfo.InvariantCulture);
                })),
                Observable.DistinctUntilChanged(uiScale));

        var uiScaleSlider = langDialog.uiScaleSlider;
        // Pushes the slider value into uiScale. When the subscription above sets the slider to a
        // new value, ValueChanged fires and sends that same value back, and DistinctUntilChanged
        // stops it from being written again.
        disposable =
             robustSubscribe(
                FuncConvert.FromAction(new Action<RoutedPropertyChangedEventArgs<double>>(args => uiScale.OnNext(langDialog.uiScaleSlider.Value))),
                Observable.FromEvent<RoutedPropertyChangedEventHandler<double>, RoutedPropertyChangedEventArgs<double>>(
                    h => (s, e) => h(e),
                    h => uiScaleSlider.ValueChanged += h,
                    h => uiScaleSlider.ValueChanged -= h));

        // expandedColors is read only once here and not subscribed to, so later changes to the
        // subject don't reach the check box. Because this runs before the event wiring below, the
        // initial value is not echoed back.
        langDialog.expandedColorsCheckBox.IsChecked = expandedColors.Value;

        var expandedColorsCheckBox = langDialog.expandedColorsCheckBox;
        var expandedColorsControlObservable =
            Observable.FromEvent<RoutedEventHandler, RoutedEventArgs>(
                h => (s, e) => h(e),
                h => expandedColorsCheckBox.Checked += h,
                h => expandedColorsCheckBox.Checked -= h).
                Merge(Observable.FromEvent<RoutedEventHandler, RoutedEventArgs>(
                    h => (s, e) => h(e),
                    h => expandedColorsCheckBox.Unchecked += h,
                    h => expandedColorsCheckBox.Unchecked -= h));

        disposable =
             robustSubscribe(
                FuncConvert.FromAction(new Action<RoutedEventArgs>(args => expandedColors.OnNext(langDialog.expandedColorsCheckBox.IsChecked.Value))),
                expandedColorsControlObservable);

        // Returns the dialog without showing it; the caller decides how to display it.
        return langDialog;
    }
}
