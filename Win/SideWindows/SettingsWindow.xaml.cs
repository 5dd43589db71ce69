/*
 * Builds a WPF UserControl whose visual content is injected at construction from the XAML resource
 * SettingsWindow.xaml through FsXaml, and gives code typed access to the named elements inside it.
 * The constructor casts itself to IComponentConnector and calls InitializeComponent, which injects
 * the XAML only while the private flag is still false, so content is loaded at most once per
 * instance. Each public property then resolves its element on every read by passing this control
 * and a fixed name string to FsXaml's MemberAccessor.GetNamedMember along with the element type it
 * expects. The flag is the only stored state; no element reference is cached, and Connect does
 * nothing, so nothing is wired up by connection id.
 */
namespace SideWindows
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>UserControl defined in SettingsWindow.xaml</summary>
    [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("UserControl defined in SettingsWindow.xaml")]
    public class SettingsWindow : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector
    {

        /// <summary>
        /// Starts false like any bool field and is set to true the first time InitializeComponent
        /// runs; because both the check and the assignment come before the injection call, a second
        /// call on the same instance returns without loading the XAML again.
        /// </summary>
        private bool __components_initialized;

        /// <summary>
        /// Ends by running InitializeComponent, so by the time the constructor returns the XAML
        /// content has been injected and the named-element properties below can resolve their
        /// elements.
        /// </summary>
        public SettingsWindow()
        {
            SettingsWindow window;
            // window holds the same reference as this; the cast that follows is required because
            // InitializeComponent is implemented explicitly and cannot be called through the class
            // type.
            window = this;
            ((global::System.Windows.Markup.IComponentConnector)window).InitializeComponent();
        }

        /// <summary>Gets the TextBlock named setHotkeyOkayButtonTextblock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named setHotkeyOkayButtonTextblock")]
        public global::System.Windows.Controls.TextBlock setHotkeyOkayButtonTextblock
        {
            // Looked up afresh on every read, since this class caches nothing; code that reads the
            // property repeatedly, for example inside a loop, repeats the GetNamedMember call each
            // time, so storing the result in a local avoids that.
            get
            {
                // The window = this alias recurs in every getter; it is the same reference as this
                // and does not change which element is found.
                SettingsWindow window;
                window = this;
                // The cast to FrameworkElement chooses this control as the root passed to the
                // lookup, and the string literal must match the element's name in
                // SettingsWindow.xaml exactly; renaming one side without the other breaks this
                // property.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "setHotkeyOkayButtonTextblock");
            }
        }

        /// <summary>Gets the Grid named setHotkeyOkayButton</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named setHotkeyOkayButton")]
        public global::System.Windows.Controls.Grid setHotkeyOkayButton
        {
            // Although the name ends in Button, the value is typed as a Grid, which derives from
            // Panel and has no Click event; reacting to a press means using the mouse or touch
            // input events a Grid does have.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "setHotkeyOkayButton");
            }
        }

        /// <summary>Gets the TextBlock named hotKeyButtonsTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named hotKeyButtonsTextBlock")]
        public global::System.Windows.Controls.TextBlock hotKeyButtonsTextBlock
        {
            // Typed as TextBlock, so callers change its Text or Inlines; if the XAML element were
            // turned into another control type, the generic argument here would have to change
            // with it.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "hotKeyButtonsTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named pressModKeyTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named pressModKeyTextBlock")]
        public global::System.Windows.Controls.TextBlock pressModKeyTextBlock
        {
            // Hands back the element the XAML defines under this name rather than a new TextBlock,
            // so changes made through it show directly in the displayed control.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "pressModKeyTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named pressKeyCombinationTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named pressKeyCombinationTextBlock")]
        public global::System.Windows.Controls.TextBlock pressKeyCombinationTextBlock
        {
            // Like its neighbours, usable only after the XAML has been injected; the constructor
            // already guarantees that order for any instance created through it.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "pressKeyCombinationTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named hotkeyPickerTitleTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named hotkeyPickerTitleTextBlock")]
        public global::System.Windows.Controls.TextBlock hotkeyPickerTitleTextBlock
        {
            // The same name appears in the summary, in the attribute and in the call, but only the
            // string passed to GetNamedMember decides which element comes back.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "hotkeyPickerTitleTextBlock");
            }
        }

        /// <summary>Gets the Grid named hotkeyPickerGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named hotkeyPickerGrid")]
        public global::System.Windows.Controls.Grid hotkeyPickerGrid
        {
            // Typed as Grid, the same container type as the many HotkeyGrid properties below;
            // walking its Children shows whatever the XAML nests inside it.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "hotkeyPickerGrid");
            }
        }

        /// <summary>Gets the TextBlock named deactivateErrorTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named deactivateErrorTextBlock")]
        public global::System.Windows.Controls.TextBlock deactivateErrorTextBlock
        {
            // Every reader of this property gets the same single element, so a Visibility or Text
            // change made through it is seen by all other code that reads it.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "deactivateErrorTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named deactivateTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named deactivateTextBlock")]
        public global::System.Windows.Controls.TextBlock deactivateTextBlock
        {
            // Shares a prefix with deactivateButton below, but the code does not link the two in
            // any way; each is resolved independently by its own string.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "deactivateTextBlock");
            }
        }

        /// <summary>Gets the Grid named deactivateButton</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named deactivateButton")]
        public global::System.Windows.Controls.Grid deactivateButton
        {
            // Another Grid whose name ends in Button; since Grid is not a ButtonBase, Command and
            // Click are not available on the returned value.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "deactivateButton");
            }
        }

        /// <summary>Gets the TextBlock named activationTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named activationTextBlock")]
        public global::System.Windows.Controls.TextBlock activationTextBlock
        {
            // There is no setter, so the element cannot be replaced through this property; callers
            // can only change properties of the element it returns.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "activationTextBlock");
            }
        }

        /// <summary>Gets the Grid named miniColorPallet4HotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named miniColorPallet4HotkeyGrid")]
        public global::System.Windows.Controls.Grid miniColorPallet4HotkeyGrid
        {
            // The four miniColorPallet HotkeyGrid properties, numbered 1 to 4, are separate
            // lookups with separate literal names; nothing here indexes them, so code needing all
            // four must read each property by name.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "miniColorPallet4HotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named miniColorPallet4TextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named miniColorPallet4TextBlock")]
        public global::System.Windows.Controls.TextBlock miniColorPallet4TextBlock
        {
            // Paired with the Grid above by the shared numbered prefix; keeping the digit 4
            // identical in the XAML name and in this literal is what makes the pair line up.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "miniColorPallet4TextBlock");
            }
        }

        /// <summary>Gets the Grid named miniColorPallet3HotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named miniColorPallet3HotkeyGrid")]
        public global::System.Windows.Controls.Grid miniColorPallet3HotkeyGrid
        {
            // If the digit in this literal were mistyped as another existing slot, say 2, the
            // lookup would quietly return slot 2's Grid instead of failing, because that name also
            // exists.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "miniColorPallet3HotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named miniColorPallet3TextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named miniColorPallet3TextBlock")]
        public global::System.Windows.Controls.TextBlock miniColorPallet3TextBlock
        {
            // Resolved like the other TextBlock getters: this control cast to FrameworkElement,
            // the literal name, and TextBlock as the requested type.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "miniColorPallet3TextBlock");
            }
        }

        /// <summary>Gets the Grid named miniColorPallet2HotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named miniColorPallet2HotkeyGrid")]
        public global::System.Windows.Controls.Grid miniColorPallet2HotkeyGrid
        {
            // Whatever spelling of Pallet is used in this literal must be the one used in the
            // XAML, since the lookup compares the names as given.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "miniColorPallet2HotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named miniColorPallet2TextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named miniColorPallet2TextBlock")]
        public global::System.Windows.Controls.TextBlock miniColorPallet2TextBlock
        {
            // Returns the live element, so reading its Text gives whatever the XAML set or
            // whatever later code last assigned.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "miniColorPallet2TextBlock");
            }
        }

        /// <summary>Gets the Grid named miniColorPallet1HotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named miniColorPallet1HotkeyGrid")]
        public global::System.Windows.Controls.Grid miniColorPallet1HotkeyGrid
        {
            // Numbering in this series starts at 1, so there is no slot 0 property; the lowest
            // slot is this one.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "miniColorPallet1HotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named miniColorPallet1TextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named miniColorPallet1TextBlock")]
        public global::System.Windows.Controls.TextBlock miniColorPallet1TextBlock
        {
            // Like every getter here, it writes no field of this class; the only field this class
            // itself changes is __components_initialized.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "miniColorPallet1TextBlock");
            }
        }

        /// <summary>Gets the Grid named strokeSizeMinusHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named strokeSizeMinusHotkeyGrid")]
        public global::System.Windows.Controls.Grid strokeSizeMinusHotkeyGrid
        {
            // The Minus and Plus variants are distinct names; swapping the two literals would
            // exchange which Grid each property returns without raising any error.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "strokeSizeMinusHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named strokeSizeMinusTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named strokeSizeMinusTextBlock")]
        public global::System.Windows.Controls.TextBlock strokeSizeMinusTextBlock
        {
            // TextBlock partner of the Minus Grid; the two share only a name prefix, which plays
            // no part in the lookup.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "strokeSizeMinusTextBlock");
            }
        }

        /// <summary>Gets the Grid named strokeSizePlusHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named strokeSizePlusHotkeyGrid")]
        public global::System.Windows.Controls.Grid strokeSizePlusHotkeyGrid
        {
            // Resolved on each read; this class does not check the result, so what a reader gets
            // when the name is absent from the XAML is whatever GetNamedMember does for that case.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "strokeSizePlusHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named strokeSizePlusTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named strokeSizePlusTextBlock")]
        public global::System.Windows.Controls.TextBlock strokeSizePlusTextBlock
        {
            // The value from GetNamedMember is passed straight to the caller with no null test in
            // between.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "strokeSizePlusTextBlock");
            }
        }

        /// <summary>Gets the Grid named toggleLastColorHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named toggleLastColorHotkeyGrid")]
        public global::System.Windows.Controls.Grid toggleLastColorHotkeyGrid
        {
            // The type argument is Grid, so the element stored under this name in the XAML has to
            // be compatible with Grid for the typed lookup to yield it.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "toggleLastColorHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named toggleLastColorTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named toggleLastColorTextBlock")]
        public global::System.Windows.Controls.TextBlock toggleLastColorTextBlock
        {
            // TextBlock lookup paired by prefix with toggleLastColorHotkeyGrid above.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "toggleLastColorTextBlock");
            }
        }

        /// <summary>Gets the Grid named screenshotHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named screenshotHotkeyGrid")]
        public global::System.Windows.Controls.Grid screenshotHotkeyGrid
        {
            // A different element from takeFullDesktopScreenshotGrid further down; each has its
            // own literal and its own lookup.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "screenshotHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named takeScreenshotTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named takeScreenshotTextBlock")]
        public global::System.Windows.Controls.TextBlock takeScreenshotTextBlock
        {
            // Differs from screenshotTextBlock further down only by the take prefix; picking the
            // wrong property returns a different TextBlock with no error.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "takeScreenshotTextBlock");
            }
        }

        /// <summary>Gets the Grid named blackboardHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named blackboardHotkeyGrid")]
        public global::System.Windows.Controls.Grid blackboardHotkeyGrid
        {
            // The C# property name is only an identifier for callers; finding the element depends
            // solely on the literal passed to the lookup.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "blackboardHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named blackboardTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named blackboardTextBlock")]
        public global::System.Windows.Controls.TextBlock blackboardTextBlock
        {
            // TextBlock resolved by its literal name each time the property is read.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "blackboardTextBlock");
            }
        }

        /// <summary>Gets the Grid named whiteboardHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named whiteboardHotkeyGrid")]
        public global::System.Windows.Controls.Grid whiteboardHotkeyGrid
        {
            // Paired by prefix with whiteboardTextBlock; as with the blackboard pair above, the
            // pairing exists only in the names.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "whiteboardHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named whiteboardTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named whiteboardTextBlock")]
        public global::System.Windows.Controls.TextBlock whiteboardTextBlock
        {
            // Another read-only TextBlock lookup; assigning to the property is not possible
            // because only a getter is declared.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "whiteboardTextBlock");
            }
        }

        /// <summary>Gets the Grid named clearScreenHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named clearScreenHotkeyGrid")]
        public global::System.Windows.Controls.Grid clearScreenHotkeyGrid
        {
            // Grid lookup that follows the same Grid-plus-TextBlock pattern as the entries around
            // it.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "clearScreenHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named clearScreenTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named clearScreenTextBlock")]
        public global::System.Windows.Controls.TextBlock clearScreenTextBlock
        {
            // Returns the TextBlock registered under this literal; the getter adds no formatting
            // or conversion of its own.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "clearScreenTextBlock");
            }
        }

        /// <summary>Gets the Grid named undoHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named undoHotkeyGrid")]
        public global::System.Windows.Controls.Grid undoHotkeyGrid
        {
            // Grid lookup for the undo pair; changing the XAML element to a Border or StackPanel
            // would require changing the Grid type argument here as well.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "undoHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named undoTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named undoTextBlock")]
        public global::System.Windows.Controls.TextBlock undoTextBlock
        {
            // TextBlock partner of undoHotkeyGrid, resolved separately.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "undoTextBlock");
            }
        }

        /// <summary>Gets the Grid named eraserHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named eraserHotkeyGrid")]
        public global::System.Windows.Controls.Grid eraserHotkeyGrid
        {
            // One of the tool-related HotkeyGrid lookups; all of them use the same call shape and
            // differ only in the literal.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "eraserHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named eraserTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named eraserTextBlock")]
        public global::System.Windows.Controls.TextBlock eraserTextBlock
        {
            // TextBlock lookup for the eraser pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "eraserTextBlock");
            }
        }

        /// <summary>Gets the Grid named arrowHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named arrowHotkeyGrid")]
        public global::System.Windows.Controls.Grid arrowHotkeyGrid
        {
            // Grid named arrowHotkeyGrid; unrelated in code to the Path property named Arrow near
            // the end, which is looked up by a different literal and type.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "arrowHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named arrowTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named arrowTextBlock")]
        public global::System.Windows.Controls.TextBlock arrowTextBlock
        {
            // TextBlock lookup for the arrow pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "arrowTextBlock");
            }
        }

        /// <summary>Gets the Grid named rectangleHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named rectangleHotkeyGrid")]
        public global::System.Windows.Controls.Grid rectangleHotkeyGrid
        {
            // Grid lookup; rectangle, ellipse and line pairs below repeat the same two-property
            // layout.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "rectangleHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named rectangleTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named rectangleTextBlock")]
        public global::System.Windows.Controls.TextBlock rectangleTextBlock
        {
            // TextBlock lookup for the rectangle pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "rectangleTextBlock");
            }
        }

        /// <summary>Gets the Grid named ellipseHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named ellipseHotkeyGrid")]
        public global::System.Windows.Controls.Grid ellipseHotkeyGrid
        {
            // Grid lookup for the ellipse pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "ellipseHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named ellipseTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named ellipseTextBlock")]
        public global::System.Windows.Controls.TextBlock ellipseTextBlock
        {
            // TextBlock lookup for the ellipse pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "ellipseTextBlock");
            }
        }

        /// <summary>Gets the Grid named lineHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named lineHotkeyGrid")]
        public global::System.Windows.Controls.Grid lineHotkeyGrid
        {
            // Grid lookup for the line pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "lineHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named lineTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named lineTextBlock")]
        public global::System.Windows.Controls.TextBlock lineTextBlock
        {
            // TextBlock lookup for the line pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "lineTextBlock");
            }
        }

        /// <summary>Gets the Grid named textHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named textHotkeyGrid")]
        public global::System.Windows.Controls.Grid textHotkeyGrid
        {
            // Grid named textHotkeyGrid; its partner below is textTextBlock, whose doubled word is
            // part of the literal and must be kept exactly.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "textHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named textTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named textTextBlock")]
        public global::System.Windows.Controls.TextBlock textTextBlock
        {
            // TextBlock lookup whose literal repeats the word text twice, matching the XAML name.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "textTextBlock");
            }
        }

        /// <summary>Gets the Grid named highlighterHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named highlighterHotkeyGrid")]
        public global::System.Windows.Controls.Grid highlighterHotkeyGrid
        {
            // Grid lookup for the highlighter pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "highlighterHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named highlighterTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named highlighterTextBlock")]
        public global::System.Windows.Controls.TextBlock highlighterTextBlock
        {
            // TextBlock lookup for the highlighter pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "highlighterTextBlock");
            }
        }

        /// <summary>Gets the Grid named pencilHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named pencilHotkeyGrid")]
        public global::System.Windows.Controls.Grid pencilHotkeyGrid
        {
            // Grid lookup for the pencil pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "pencilHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named pencilTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named pencilTextBlock")]
        public global::System.Windows.Controls.TextBlock pencilTextBlock
        {
            // TextBlock lookup for the pencil pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "pencilTextBlock");
            }
        }

        /// <summary>Gets the Grid named cursorHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named cursorHotkeyGrid")]
        public global::System.Windows.Controls.Grid cursorHotkeyGrid
        {
            // Grid lookup for the cursor pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "cursorHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named cursorTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named cursorTextBlock")]
        public global::System.Windows.Controls.TextBlock cursorTextBlock
        {
            // TextBlock lookup for the cursor pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "cursorTextBlock");
            }
        }

        /// <summary>Gets the Grid named inkVisibleHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named inkVisibleHotkeyGrid")]
        public global::System.Windows.Controls.Grid inkVisibleHotkeyGrid
        {
            // The prefix here is inkVisible, while the TextBlock partner below uses
            // toggleVisibility; the two are tied together only by position in this class, not by
            // name.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "inkVisibleHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named toggleVisibilityTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named toggleVisibilityTextBlock")]
        public global::System.Windows.Controls.TextBlock toggleVisibilityTextBlock
        {
            // TextBlock whose name does not share the prefix of the Grid above, so searching by
            // prefix will not find both.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "toggleVisibilityTextBlock");
            }
        }

        /// <summary>Gets the Grid named toggleToolbarVisibilityHotkeyGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named toggleToolbarVisibilityHotkeyGrid")]
        public global::System.Windows.Controls.Grid toggleToolbarVisibilityHotkeyGrid
        {
            // Grid lookup whose long literal must match the XAML name in full, including every
            // capital letter.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "toggleToolbarVisibilityHotkeyGrid");
            }
        }

        /// <summary>Gets the TextBlock named toggleToolbarVisibilityTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named toggleToolbarVisibilityTextBlock")]
        public global::System.Windows.Controls.TextBlock toggleToolbarVisibilityTextBlock
        {
            // TextBlock partner of toggleToolbarVisibilityHotkeyGrid.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "toggleToolbarVisibilityTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named disableHotkeysTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named disableHotkeysTextBlock")]
        public global::System.Windows.Controls.TextBlock disableHotkeysTextBlock
        {
            // From here the TextBlock comes before its Grid in this class; the order of properties
            // has no effect on the lookups.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "disableHotkeysTextBlock");
            }
        }

        /// <summary>Gets the Grid named disableHotkeysGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named disableHotkeysGrid")]
        public global::System.Windows.Controls.Grid disableHotkeysGrid
        {
            // Grid paired with disableHotkeysTextBlock above.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "disableHotkeysGrid");
            }
        }

        /// <summary>Gets the TextBlock named resetToDefaultTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named resetToDefaultTextBlock")]
        public global::System.Windows.Controls.TextBlock resetToDefaultTextBlock
        {
            // TextBlock partner of resetToDefaultButton; a separate generalResetToDefault pair
            // exists further down with different literals.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "resetToDefaultTextBlock");
            }
        }

        /// <summary>Gets the Grid named resetToDefaultButton</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named resetToDefaultButton")]
        public global::System.Windows.Controls.Grid resetToDefaultButton
        {
            // Typed as Grid despite the Button suffix, so any click handling relies on Grid's
            // input events rather than a Click event.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "resetToDefaultButton");
            }
        }

        /// <summary>Gets the TextBlock named hotkeysTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named hotkeysTextBlock")]
        public global::System.Windows.Controls.TextBlock hotkeysTextBlock
        {
            // Single TextBlock with no Grid partner of the same prefix.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "hotkeysTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named takeFullDesktopScreenshotTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named takeFullDesktopScreenshotTextBlock")]
        public global::System.Windows.Controls.TextBlock takeFullDesktopScreenshotTextBlock
        {
            // TextBlock lookup for the full desktop screenshot pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "takeFullDesktopScreenshotTextBlock");
            }
        }

        /// <summary>Gets the Grid named takeFullDesktopScreenshotGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named takeFullDesktopScreenshotGrid")]
        public global::System.Windows.Controls.Grid takeFullDesktopScreenshotGrid
        {
            // Grid lookup, distinct from screenshotHotkeyGrid earlier in the class.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "takeFullDesktopScreenshotGrid");
            }
        }

        /// <summary>Gets the TextBlock named folderLocationTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named folderLocationTextBlock")]
        public global::System.Windows.Controls.TextBlock folderLocationTextBlock
        {
            // TextBlock lookup for the folder location pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "folderLocationTextBlock");
            }
        }

        /// <summary>Gets the Grid named folderLocationGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named folderLocationGrid")]
        public global::System.Windows.Controls.Grid folderLocationGrid
        {
            // Grid lookup for the folder location pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "folderLocationGrid");
            }
        }

        /// <summary>Gets the TextBlock named alwaysSaveToTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named alwaysSaveToTextBlock")]
        public global::System.Windows.Controls.TextBlock alwaysSaveToTextBlock
        {
            // TextBlock partner of alwaysSaveToFolderGrid; note the Grid's literal adds the word
            // Folder, so the two names do not share a full prefix.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "alwaysSaveToTextBlock");
            }
        }

        /// <summary>Gets the Grid named alwaysSaveToFolderGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named alwaysSaveToFolderGrid")]
        public global::System.Windows.Controls.Grid alwaysSaveToFolderGrid
        {
            // Grid lookup whose literal is alwaysSaveToFolderGrid, not alwaysSaveToGrid.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "alwaysSaveToFolderGrid");
            }
        }

        /// <summary>Gets the TextBlock named alwaysAskWhereTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named alwaysAskWhereTextBlock")]
        public global::System.Windows.Controls.TextBlock alwaysAskWhereTextBlock
        {
            // TextBlock whose prefix alwaysAskWhere differs from its Grid partner's
            // askWhereToSave; each literal must be used as it stands.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "alwaysAskWhereTextBlock");
            }
        }

        /// <summary>Gets the Grid named askWhereToSaveGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named askWhereToSaveGrid")]
        public global::System.Windows.Controls.Grid askWhereToSaveGrid
        {
            // Grid lookup paired in position with alwaysAskWhereTextBlock above.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "askWhereToSaveGrid");
            }
        }

        /// <summary>Gets the TextBlock named screenshotTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named screenshotTextBlock")]
        public global::System.Windows.Controls.TextBlock screenshotTextBlock
        {
            // Single TextBlock; not the same element as takeScreenshotTextBlock earlier.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "screenshotTextBlock");
            }
        }

        /// <summary>Gets the ComboBox named langugaeComboBox</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the ComboBox named langugaeComboBox")]
        public global::System.Windows.Controls.ComboBox langugaeComboBox
        {
            // Returns a ComboBox, so selection is read through SelectedItem, SelectedIndex or
            // SelectedValue; the literal langugaeComboBox must be kept as spelled here to match
            // the XAML.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.ComboBox>((global::System.Windows.FrameworkElement)window, "langugaeComboBox");
            }
        }

        /// <summary>Gets the TextBlock named languageTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named languageTextBlock")]
        public global::System.Windows.Controls.TextBlock languageTextBlock
        {
            // TextBlock lookup next to the ComboBox above, linked to it only by position.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "languageTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named generalResetToDefaultTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named generalResetToDefaultTextBlock")]
        public global::System.Windows.Controls.TextBlock generalResetToDefaultTextBlock
        {
            // TextBlock partner of generalResetToDefaultButton; its literal differs from
            // resetToDefaultTextBlock by the general prefix.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "generalResetToDefaultTextBlock");
            }
        }

        /// <summary>Gets the Grid named generalResetToDefaultButton</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named generalResetToDefaultButton")]
        public global::System.Windows.Controls.Grid generalResetToDefaultButton
        {
            // Grid with a Button suffix; as with the other such names, no Click event is available
            // on the returned type.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "generalResetToDefaultButton");
            }
        }

        /// <summary>Gets the TextBlock named turnOffToolNotificationsTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named turnOffToolNotificationsTextBlock")]
        public global::System.Windows.Controls.TextBlock turnOffToolNotificationsTextBlock
        {
            // TextBlock lookup for the tool notifications pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "turnOffToolNotificationsTextBlock");
            }
        }

        /// <summary>Gets the Grid named turnOffToolNotificationsGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named turnOffToolNotificationsGrid")]
        public global::System.Windows.Controls.Grid turnOffToolNotificationsGrid
        {
            // Grid lookup for the tool notifications pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "turnOffToolNotificationsGrid");
            }
        }

        /// <summary>Gets the TextBlock named enableGhostModeTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named enableGhostModeTextBlock")]
        public global::System.Windows.Controls.TextBlock enableGhostModeTextBlock
        {
            // TextBlock lookup for the ghost mode pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "enableGhostModeTextBlock");
            }
        }

        /// <summary>Gets the Grid named enableGhostModeGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named enableGhostModeGrid")]
        public global::System.Windows.Controls.Grid enableGhostModeGrid
        {
            // Grid lookup for the ghost mode pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "enableGhostModeGrid");
            }
        }

        /// <summary>Gets the TextBlock named enablingThisModeTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named enablingThisModeTextBlock")]
        public global::System.Windows.Controls.TextBlock enablingThisModeTextBlock
        {
            // Single TextBlock with no matching Grid in this class.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "enablingThisModeTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named ghostModeTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named ghostModeTextBlock")]
        public global::System.Windows.Controls.TextBlock ghostModeTextBlock
        {
            // Another standalone TextBlock whose literal shares the ghostMode stem with the pair
            // above but is a separate element.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "ghostModeTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named checkForUpdatesTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named checkForUpdatesTextBlock")]
        public global::System.Windows.Controls.TextBlock checkForUpdatesTextBlock
        {
            // TextBlock lookup for the updates pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "checkForUpdatesTextBlock");
            }
        }

        /// <summary>Gets the Grid named checkForUpdatesGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named checkForUpdatesGrid")]
        public global::System.Windows.Controls.Grid checkForUpdatesGrid
        {
            // Grid lookup for the updates pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "checkForUpdatesGrid");
            }
        }

        /// <summary>Gets the TextBlock named sendCrashDataTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named sendCrashDataTextBlock")]
        public global::System.Windows.Controls.TextBlock sendCrashDataTextBlock
        {
            // TextBlock lookup for the crash data pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "sendCrashDataTextBlock");
            }
        }

        /// <summary>Gets the Grid named sendCrashDataGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named sendCrashDataGrid")]
        public global::System.Windows.Controls.Grid sendCrashDataGrid
        {
            // Grid lookup for the crash data pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "sendCrashDataGrid");
            }
        }

        /// <summary>Gets the TextBlock named startOnLoginTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named startOnLoginTextBlock")]
        public global::System.Windows.Controls.TextBlock startOnLoginTextBlock
        {
            // TextBlock lookup for the login pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "startOnLoginTextBlock");
            }
        }

        /// <summary>Gets the Grid named startOnLoginGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named startOnLoginGrid")]
        public global::System.Windows.Controls.Grid startOnLoginGrid
        {
            // Grid lookup for the login pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "startOnLoginGrid");
            }
        }

        /// <summary>Gets the TextBlock named mouseWheelPenSizeTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named mouseWheelPenSizeTextBlock")]
        public global::System.Windows.Controls.TextBlock mouseWheelPenSizeTextBlock
        {
            // TextBlock lookup for the mouse wheel pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "mouseWheelPenSizeTextBlock");
            }
        }

        /// <summary>Gets the Grid named mouseWheelPenSizeGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named mouseWheelPenSizeGrid")]
        public global::System.Windows.Controls.Grid mouseWheelPenSizeGrid
        {
            // Grid lookup for the mouse wheel pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "mouseWheelPenSizeGrid");
            }
        }

        /// <summary>Gets the TextBlock named eachToolOwnSizeTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named eachToolOwnSizeTextBlock")]
        public global::System.Windows.Controls.TextBlock eachToolOwnSizeTextBlock
        {
            // TextBlock lookup for the per-tool size pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "eachToolOwnSizeTextBlock");
            }
        }

        /// <summary>Gets the Grid named eachToolOwnSizeGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named eachToolOwnSizeGrid")]
        public global::System.Windows.Controls.Grid eachToolOwnSizeGrid
        {
            // Grid lookup for the per-tool size pair.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "eachToolOwnSizeGrid");
            }
        }

        /// <summary>Gets the TextBlock named rememberWhenClosedTextbox</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named rememberWhenClosedTextbox")]
        public global::System.Windows.Controls.TextBlock rememberWhenClosedTextbox
        {
            // Despite the Textbox ending in its name, this returns a TextBlock, which is
            // display-only and has no user-editable text; code must treat it as a TextBlock.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "rememberWhenClosedTextbox");
            }
        }

        /// <summary>Gets the Grid named rememberWhenClosedGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named rememberWhenClosedGrid")]
        public global::System.Windows.Controls.Grid rememberWhenClosedGrid
        {
            // Grid lookup paired with rememberWhenClosedTextbox above.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "rememberWhenClosedGrid");
            }
        }

        /// <summary>Gets the TextBlock named generalTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named generalTextBlock")]
        public global::System.Windows.Controls.TextBlock generalTextBlock
        {
            // TextBlock lookup; the element named generalGrid below is a StackPanel, not a Grid.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "generalTextBlock");
            }
        }

        /// <summary>Gets the StackPanel named generalGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the StackPanel named generalGrid")]
        public global::System.Windows.Controls.StackPanel generalGrid
        {
            // Despite its name this returns a StackPanel, so Grid-only members such as
            // RowDefinitions and ColumnDefinitions are not available, and children are laid out in
            // a single stack.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.StackPanel>((global::System.Windows.FrameworkElement)window, "generalGrid");
            }
        }

        /// <summary>Gets the TextBlock named headerTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named headerTextBlock")]
        public global::System.Windows.Controls.TextBlock headerTextBlock
        {
            // TextBlock lookup for the header; its container headerGrid below is a Border, not a
            // Grid.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)window, "headerTextBlock");
            }
        }

        /// <summary>Gets the Border named headerGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Border named headerGrid")]
        public global::System.Windows.Controls.Border headerGrid
        {
            // Returns a Border, which holds a single Child rather than a Children collection; code
            // expecting a Grid here would not compile against this type.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Border>((global::System.Windows.FrameworkElement)window, "headerGrid");
            }
        }

        /// <summary>Gets the StackPanel named alignmentGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the StackPanel named alignmentGrid")]
        public global::System.Windows.Controls.StackPanel alignmentGrid
        {
            // Another StackPanel whose name ends in Grid; its type argument, not its name, decides
            // what the property returns.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.StackPanel>((global::System.Windows.FrameworkElement)window, "alignmentGrid");
            }
        }

        /// <summary>Gets the Grid named rootGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named rootGrid")]
        public global::System.Windows.Controls.Grid rootGrid
        {
            // One of the few names ending in Grid that really is typed as Grid here.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "rootGrid");
            }
        }
        
        /// <summary>Gets the Border named Border__</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Border named Border__")]
        public global::System.Windows.Controls.Border Border__
        {
            // Three Border properties are named Border__, Border_ and Border, differing only by
            // trailing underscores; each literal selects a different element, so the exact count
            // of underscores matters.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Border>((global::System.Windows.FrameworkElement)window, "Border__");
            }
        }

        /// <summary>Gets the Border named DropDownBorder</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Border named DropDownBorder")]
        public global::System.Windows.Controls.Border DropDownBorder
        {
            // Border lookup; the Grid named DropDown below is a separate element with its own
            // literal.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Border>((global::System.Windows.FrameworkElement)window, "DropDownBorder");
            }
        }

        /// <summary>Gets the Grid named DropDown</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named DropDown")]
        public global::System.Windows.Controls.Grid DropDown
        {
            // Grid lookup under the name DropDown, resolved the same way as the other Grid
            // properties.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)window, "DropDown");
            }
        }

        /// <summary>Gets the Popup named Popup</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Popup named Popup")]
        public global::System.Windows.Controls.Primitives.Popup Popup
        {
            // The type here comes from System.Windows.Controls.Primitives, so callers need that
            // namespace to use Popup members such as IsOpen.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Primitives.Popup>((global::System.Windows.FrameworkElement)window, "Popup");
            }
        }

        /// <summary>Gets the Border named PART_ContentHost</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Border named PART_ContentHost")]
        public global::System.Windows.Controls.Border PART_ContentHost
        {
            // The PART_ prefix follows the WPF convention for named parts that a control looks for
            // in its template, so renaming this element in the XAML can also affect the control
            // that owns the template, not only this property.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Border>((global::System.Windows.FrameworkElement)window, "PART_ContentHost");
            }
        }

        /// <summary>Gets the TextBox named PART_EditableTextBox</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBox named PART_EditableTextBox")]
        public global::System.Windows.Controls.TextBox PART_EditableTextBox
        {
            // Unlike the many TextBlock properties, this returns a TextBox, which accepts user
            // input; its name follows the same PART_ template-part convention.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBox>((global::System.Windows.FrameworkElement)window, "PART_EditableTextBox");
            }
        }

        /// <summary>Gets the ContentPresenter named ContentSite</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the ContentPresenter named ContentSite")]
        public global::System.Windows.Controls.ContentPresenter ContentSite
        {
            // Returns a ContentPresenter, which displays whatever content is assigned to it rather
            // than holding fixed text.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.ContentPresenter>((global::System.Windows.FrameworkElement)window, "ContentSite");
            }
        }

        /// <summary>Gets the ToggleButton named ToggleButton</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the ToggleButton named ToggleButton")]
        public global::System.Windows.Controls.Primitives.ToggleButton ToggleButton
        {
            // ToggleButton comes from the Primitives namespace, and its IsChecked is a nullable
            // bool, so reads must allow for null as well as true and false.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Primitives.ToggleButton>((global::System.Windows.FrameworkElement)window, "ToggleButton");
            }
        }

        /// <summary>Gets the Path named Arrow</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Path named Arrow")]
        public global::System.Windows.Shapes.Path Arrow
        {
            // Path here is System.Windows.Shapes.Path, a drawn shape, not System.IO.Path; the full
            // qualification in the type keeps the two apart.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Shapes.Path>((global::System.Windows.FrameworkElement)window, "Arrow");
            }
        }

        /// <summary>Gets the Border named ButtonBorder</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Border named ButtonBorder")]
        public global::System.Windows.Controls.Border ButtonBorder
        {
            // Border lookup under the name ButtonBorder; it is a Border, not a button.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Border>((global::System.Windows.FrameworkElement)window, "ButtonBorder");
            }
        }

        /// <summary>Gets the Border named Border_</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Border named Border_")]
        public global::System.Windows.Controls.Border Border_
        {
            // The single-underscore Border; see Border__ above for why the literal must be exact.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Border>((global::System.Windows.FrameworkElement)window, "Border_");
            }
        }

        /// <summary>Gets the ScrollBar named PART_HorizontalScrollBar</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the ScrollBar named PART_HorizontalScrollBar")]
        public global::System.Windows.Controls.Primitives.ScrollBar PART_HorizontalScrollBar
        {
            // Returns a ScrollBar from the Primitives namespace; the horizontal and vertical bars
            // are separate lookups by separate PART_ names.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Primitives.ScrollBar>((global::System.Windows.FrameworkElement)window, "PART_HorizontalScrollBar");
            }
        }

        /// <summary>Gets the ScrollBar named PART_VerticalScrollBar</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the ScrollBar named PART_VerticalScrollBar")]
        public global::System.Windows.Controls.Primitives.ScrollBar PART_VerticalScrollBar
        {
            // Vertical counterpart of the ScrollBar above, resolved by its own literal.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Primitives.ScrollBar>((global::System.Windows.FrameworkElement)window, "PART_VerticalScrollBar");
            }
        }

        /// <summary>Gets the Track named PART_Track2</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Track named PART_Track2")]
        public global::System.Windows.Controls.Primitives.Track PART_Track2
        {
            // PART_Track2 and PART_Track below are distinct Track elements; dropping the 2 from
            // this literal would return the other one.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Primitives.Track>((global::System.Windows.FrameworkElement)window, "PART_Track2");
            }
        }

        /// <summary>Gets the Track named PART_Track</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Track named PART_Track")]
        public global::System.Windows.Controls.Primitives.Track PART_Track
        {
            // Track lookup under the plain PART_Track name.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Primitives.Track>((global::System.Windows.FrameworkElement)window, "PART_Track");
            }
        }

        /// <summary>Gets the Border named Border</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Border named Border")]
        public global::System.Windows.Controls.Border Border
        {
            // The Border with no underscores, last of the three Border names.
            get
            {
                SettingsWindow window;
                window = this;
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Border>((global::System.Windows.FrameworkElement)window, "Border");
            }
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an
        /// IComponentConnector reference, which is why the constructor casts itself. The flag is
        /// set before FsXaml.InjectXaml.from is called with the resource name and this instance, so
        /// if injection throws, a later call still finds the flag true and does not try again.
        /// </summary>
        void global::System.Windows.Markup.IComponentConnector.InitializeComponent()
        {
            SettingsWindow window;
            window = this;
            if (global::Microsoft.FSharp.Core.Operators.Not(window.__components_initialized))
            {
                window.__components_initialized = true;
                global::FsXaml.InjectXaml.@from("SettingsWindow.xaml", true, (object)window);
            }
        }

        /// <summary>
        /// Left empty, so no element or event handler is hooked up by connection id; the
        /// named-element properties above are the only route from code to the injected content.
        /// </summary>
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
        }
    }
}
