/*
 * Exposes a WPF user control whose visual tree comes from UpgradeWindow.xaml, which FsXaml loads
 * at run time instead of it being built in code. The constructor injects the markup once, guarded
 * by a flag. Each public property then finds one named element of that tree by string lookup every
 * time it is read, so no element is kept in a field. Callers read these properties after
 * construction to reach the elements. The Connect method wires nothing.
 */
namespace SideWindows
{
    /// <summary>UserControl defined in UpgradeWindow.xaml</summary>
    [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("UserControl defined in UpgradeWindow.xaml")]
    public class UpgradeWindow : global::System.Windows.Controls.UserControl, global::System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Set inside InitializeComponent, so the markup is injected at most once per instance.
        /// </summary>
        private bool __components_initialized;

        /// <summary>
        /// Goes through the interface cast because InitializeComponent is implemented explicitly.
        /// Running it here means the markup is already loaded before any caller can read a
        /// named-element property, so those lookups run against a loaded tree.
        /// </summary>
        public UpgradeWindow()
        {
            ((global::System.Windows.Markup.IComponentConnector)this).InitializeComponent();
        }

        /// <summary>Gets the Grid named alignmentGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named alignmentGrid")]
        public global::System.Windows.Controls.Grid alignmentGrid
        {
            // There is no backing field, and the element is looked up again on each read. Code
            // that touches it many times in a loop can keep the result in a local.
            get
            {
                // Casting this to FrameworkElement makes the control itself the root of the
                // lookup. The string has to equal the element's name in UpgradeWindow.xaml exactly
                // for the lookup to match it.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "alignmentGrid");
            }
        }

        /// <summary>Gets the TextBlock named headerTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named headerTextBlock")]
        public global::System.Windows.Controls.TextBlock headerTextBlock
        {
            get
            {
                // The generic argument sets the returned type to TextBlock. It has to agree with
                // the element type declared in the markup under this name.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "headerTextBlock");
            }
        }

        /// <summary>Gets the Grid named videoContainerGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named videoContainerGrid")]
        public global::System.Windows.Controls.Grid videoContainerGrid
        {
            get
            {
                // The property name and the string literal are kept identical. Renaming one
                // without the other breaks the link between the property and the element it
                // resolves.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "videoContainerGrid");
            }
        }

        /// <summary>Gets the TextBlock named expandedToolkitTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named expandedToolkitTextBlock")]
        public global::System.Windows.Controls.TextBlock expandedToolkitTextBlock
        {
            get
            {
                // A TextBlock only displays text. Setting its Text here changes what the user sees
                // but gives no input back.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "expandedToolkitTextBlock");
            }
        }

        /// <summary>Gets the MediaElement named textToolVideo</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the MediaElement named textToolVideo")]
        public global::System.Windows.Controls.MediaElement textToolVideo
        {
            get
            {
                // This is the only MediaElement among these members. The markup is injected once
                // per instance, so every read returns the element from that single tree, and
                // playback state set through one read is seen by the next.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.MediaElement>((global::System.Windows.FrameworkElement)this, "textToolVideo");
            }
        }

        /// <summary>Gets the Grid named carouselGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named carouselGrid")]
        public global::System.Windows.Controls.Grid carouselGrid
        {
            get
            {
                // carouselGrid, carouselPrimaryGrid and carouselSecondaryGrid are three
                // independent lookups. This class enforces no parent-child relation among them;
                // any nesting comes only from the markup.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "carouselGrid");
            }
        }

        /// <summary>Gets the Grid named carouselPrimaryGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named carouselPrimaryGrid")]
        public global::System.Windows.Controls.Grid carouselPrimaryGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "carouselPrimaryGrid");
            }
        }

        /// <summary>Gets the Grid named carouselSecondaryGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named carouselSecondaryGrid")]
        public global::System.Windows.Controls.Grid carouselSecondaryGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "carouselSecondaryGrid");
            }
        }

        /// <summary>Gets the TextBlock named toolNameTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named toolNameTextBlock")]
        public global::System.Windows.Controls.TextBlock toolNameTextBlock
        {
            get
            {
                // toolNameTextBlock and toolDescriptionTextBlock are separate TextBlocks, so
                // updating one never touches the other.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "toolNameTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named toolDescriptionTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named toolDescriptionTextBlock")]
        public global::System.Windows.Controls.TextBlock toolDescriptionTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "toolDescriptionTextBlock");
            }
        }

        /// <summary>Gets the Grid named buyNowButtonGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named buyNowButtonGrid")]
        public global::System.Windows.Controls.Grid buyNowButtonGrid
        {
            get
            {
                // This is a Grid, not a Button, so it raises no Click event. Reacting to a press
                // means handling mouse events on the returned grid.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "buyNowButtonGrid");
            }
        }

        /// <summary>Gets the TextBlock named buyNowButtonTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named buyNowButtonTextBlock")]
        public global::System.Windows.Controls.TextBlock buyNowButtonTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "buyNowButtonTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named clickForMoreInfoTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named clickForMoreInfoTextBlock")]
        public global::System.Windows.Controls.TextBlock clickForMoreInfoTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "clickForMoreInfoTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named enterActivationCodeButtonTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named enterActivationCodeButtonTextBlock")]
        public global::System.Windows.Controls.TextBlock enterActivationCodeButtonTextBlock
        {
            get
            {
                // The button wording is in the name only; the type argument makes this a
                // TextBlock, and the lookup returns the TextBlock carrying this name.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "enterActivationCodeButtonTextBlock");
            }
        }

        /// <summary>Gets the Grid named acivationResultContainerGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named acivationResultContainerGrid")]
        public global::System.Windows.Controls.Grid acivationResultContainerGrid
        {
            get
            {
                // The lookup string has the same spelling, acivation, as the property. It must
                // keep that spelling to match the name in the markup.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "acivationResultContainerGrid");
            }
        }

        /// <summary>Gets the Border named activationResultBorder</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Border named activationResultBorder")]
        public global::System.Windows.Controls.Border activationResultBorder
        {
            get
            {
                // This is the only Border returned here. A Border holds a single Child rather than
                // a Children collection.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Border>((global::System.Windows.FrameworkElement)this, "activationResultBorder");
            }
        }

        /// <summary>Gets the TextBlock named activationResultTextBox</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named activationResultTextBox")]
        public global::System.Windows.Controls.TextBlock activationResultTextBox
        {
            get
            {
                // This resolves to a TextBlock, as the type argument shows, so it offers no user
                // editing. The editable element in this control is activationCodeTextBlock.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "activationResultTextBox");
            }
        }

        /// <summary>Gets the Grid named activationDetailsContainerGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named activationDetailsContainerGrid")]
        public global::System.Windows.Controls.Grid activationDetailsContainerGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "activationDetailsContainerGrid");
            }
        }

        /// <summary>Gets the TextBlock named licencedToTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named licencedToTextBlock")]
        public global::System.Windows.Controls.TextBlock licencedToTextBlock
        {
            get
            {
                // licencedToTextBlock, licenceeNameTextBlock and licenceTypeTextBlock each do
                // their own lookup. Code that fills all three reads three properties and performs
                // three searches.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "licencedToTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named licenceeNameTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named licenceeNameTextBlock")]
        public global::System.Windows.Controls.TextBlock licenceeNameTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "licenceeNameTextBlock");
            }
        }

        /// <summary>Gets the TextBlock named licenceTypeTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named licenceTypeTextBlock")]
        public global::System.Windows.Controls.TextBlock licenceTypeTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "licenceTypeTextBlock");
            }
        }

        /// <summary>Gets the Grid named socialMediaContainerGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named socialMediaContainerGrid")]
        public global::System.Windows.Controls.Grid socialMediaContainerGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "socialMediaContainerGrid");
            }
        }

        /// <summary>Gets the TextBlock named keepUpToDateTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named keepUpToDateTextBlock")]
        public global::System.Windows.Controls.TextBlock keepUpToDateTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "keepUpToDateTextBlock");
            }
        }

        /// <summary>Gets the Grid named facebookButtonGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named facebookButtonGrid")]
        public global::System.Windows.Controls.Grid facebookButtonGrid
        {
            get
            {
                // Like the other members whose names end in ButtonGrid, this is a Grid with no
                // Click event. The logo Image inside it is reached through its own property and
                // its own lookup.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "facebookButtonGrid");
            }
        }

        /// <summary>Gets the Image named facebookLogoImage</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Image named facebookLogoImage")]
        public global::System.Windows.Controls.Image facebookLogoImage
        {
            get
            {
                // This is one of two Image members, with twitterLogoImage. Its Source comes from
                // the markup unless code assigns a new one.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Image>((global::System.Windows.FrameworkElement)this, "facebookLogoImage");
            }
        }

        /// <summary>Gets the Grid named twitterButtonGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named twitterButtonGrid")]
        public global::System.Windows.Controls.Grid twitterButtonGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "twitterButtonGrid");
            }
        }

        /// <summary>Gets the Image named twitterLogoImage</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Image named twitterLogoImage")]
        public global::System.Windows.Controls.Image twitterLogoImage
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Image>((global::System.Windows.FrameworkElement)this, "twitterLogoImage");
            }
        }

        /// <summary>Gets the Canvas named spinnerCanvas</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Canvas named spinnerCanvas")]
        public global::System.Windows.Controls.Canvas spinnerCanvas
        {
            get
            {
                // This is the only Canvas here. A Canvas places children by the attached Left and
                // Top values, so code moving items inside it sets those rather than margins.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Canvas>((global::System.Windows.FrameworkElement)this, "spinnerCanvas");
            }
        }

        /// <summary>Gets the Grid named EnterCodeContainerGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named EnterCodeContainerGrid")]
        public global::System.Windows.Controls.Grid EnterCodeContainerGrid
        {
            get
            {
                // Unlike its neighbours, this name starts with a capital letter. The string keeps
                // that capital so it matches the markup name.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "EnterCodeContainerGrid");
            }
        }

        /// <summary>Gets the TextBlock named enterYourActivationCodeTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named enterYourActivationCodeTextBlock")]
        public global::System.Windows.Controls.TextBlock enterYourActivationCodeTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "enterYourActivationCodeTextBlock");
            }
        }

        /// <summary>Gets the TextBox named activationCodeTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBox named activationCodeTextBlock")]
        public global::System.Windows.Controls.TextBox activationCodeTextBlock
        {
            get
            {
                // Although the name ends in TextBlock, the type argument is TextBox. It is the one
                // member here that accepts typed input, and its Text property holds what has been
                // entered.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBox>((global::System.Windows.FrameworkElement)this, "activationCodeTextBlock");
            }
        }

        /// <summary>Gets the Grid named errorContainerGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named errorContainerGrid")]
        public global::System.Windows.Controls.Grid errorContainerGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "errorContainerGrid");
            }
        }

        /// <summary>Gets the TextBlock named errorTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named errorTextBlock")]
        public global::System.Windows.Controls.TextBlock errorTextBlock
        {
            get
            {
                // errorTextBlock and errorContainerGrid are each looked up from the control root,
                // not one from the other. Any nesting between them comes from the markup alone.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "errorTextBlock");
            }
        }

        /// <summary>Gets the Grid named activateButtonContainerGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named activateButtonContainerGrid")]
        public global::System.Windows.Controls.Grid activateButtonContainerGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "activateButtonContainerGrid");
            }
        }

        /// <summary>Gets the Grid named acivateButtonSliderGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named acivateButtonSliderGrid")]
        public global::System.Windows.Controls.Grid acivateButtonSliderGrid
        {
            get
            {
                // Both property and string use the spelling acivate here, as does
                // acivateButtonGrid, while activateButtonContainerGrid and activateButtonTextBlock
                // do not. Each string must be copied exactly as written.
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "acivateButtonSliderGrid");
            }
        }

        /// <summary>Gets the Grid named acivateButtonGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named acivateButtonGrid")]
        public global::System.Windows.Controls.Grid acivateButtonGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "acivateButtonGrid");
            }
        }

        /// <summary>Gets the TextBlock named activateButtonTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named activateButtonTextBlock")]
        public global::System.Windows.Controls.TextBlock activateButtonTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "activateButtonTextBlock");
            }
        }

        /// <summary>Gets the Grid named tryAgainButtonGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named tryAgainButtonGrid")]
        public global::System.Windows.Controls.Grid tryAgainButtonGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "tryAgainButtonGrid");
            }
        }

        /// <summary>Gets the TextBlock named tryAgainButtonTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named tryAgainButtonTextBlock")]
        public global::System.Windows.Controls.TextBlock tryAgainButtonTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "tryAgainButtonTextBlock");
            }
        }

        /// <summary>Gets the Grid named cancelButtonSliderGrid</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the Grid named cancelButtonSliderGrid")]
        public global::System.Windows.Controls.Grid cancelButtonSliderGrid
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.Grid>((global::System.Windows.FrameworkElement)this, "cancelButtonSliderGrid");
            }
        }

        /// <summary>Gets the TextBlock named cancelButtonTextBlock</summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDoc("Gets the TextBlock named cancelButtonTextBlock")]
        public global::System.Windows.Controls.TextBlock cancelButtonTextBlock
        {
            get
            {
                return global::FsXaml.MemberAccessor.GetNamedMember<global::System.Windows.Controls.TextBlock>((global::System.Windows.FrameworkElement)this, "cancelButtonTextBlock");
            }
        }

        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IComponentConnector reference, as the constructor uses. The flag is raised before
        /// injection, so if injection throws, a later call finds the flag set and does not try
        /// again.
        /// </summary>
        void global::System.Windows.Markup.IComponentConnector.InitializeComponent()
        {
            if (!__components_initialized)
            {
                __components_initialized = true;
                global::FsXaml.InjectXaml.@from("UpgradeWindow.xaml", true, (object)this);
            }
        }

        /// <summary>
        /// The body is empty, so any connectionId and target passed in are ignored. No event
        /// handlers are attached through this path.
        /// </summary>
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
        }
    }
}
