/*
 * Wires the About side window's text, logo, link buttons and animation settings to reactive
 * streams. BindLinkButton makes a named container act as a link: it sets a hand cursor, subscribes
 * an OpenLinkHandler to mouse-up, subscribes an image updater to the combined high-res flag and
 * button state, and prepends both subscriptions to the window's dispList. The nested classes are
 * F# function objects fed by observables. Each looks up window elements by name through
 * getTextBlock, getContainer or getContent and pushes new values into them with OnNext.
 * FadeInDefaults builds the argument tuple for an opacity animation.
 */
using FSharp.Control.Reactive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using SideWindowsCrossPlatform;
using System;
using System.Collections.Generic;
using static UIStrings;
using static CrossPlatformUI;
using static UIUtilsCrossPlatform;

namespace App.AboutDialogs
{
	internal static partial class AboutWindowBindings
	{
		internal static void BindLinkButton(AboutSideWindow window, string contentName, string url, BitmapImage normalImage, BitmapImage activeImage)
		{
			// The container must already exist under contentName, because the cursor, mouse-up
			// stream and button-state stream all come from it.
			var container = window.getContainer.Invoke(contentName);
			container.cursor.OnNext(FSharpOption<Cursor>.Some(Cursor.Hand));
			IDisposable dis;
			dis = robustSubscribe(new OpenLinkHandler(url, window), container.mouseUp);

			// Each subscription is prepended to window.dispList, so the window keeps a handle to
			// every subscription this method creates.
			window.dispList.contents = FSharpList<IDisposable>.Cons(dis, window.dispList.contents);

			var imageUpdater = new ButtonStateImageUpdater(contentName, normalImage, activeImage, window);
			var buttonState = UIElementToButtonsStateObv(container);
			// combineLatest emits only after both window.pars.useHighRes and the button state have
			// produced a value, so the image does not change until both have emitted.
			dis = robustSubscribe(imageUpdater, ObservableModule.combineLatest(window.pars.useHighRes, (IObservable<ButtonState>)buttonState));
			window.dispList.contents = FSharpList<IDisposable>.Cons(dis, window.dispList.contents);
		}

		/// <summary>
		/// The nested tuple carries, in order, the debug flag, test flag, licensing status, version
		/// triple and translate function. Invoke unpacks it one level at a time and refreshes every
		/// About text block on each emission.
		/// </summary>
		internal sealed class AboutTextUpdater : FSharpFunc<Tuple<bool, Tuple<bool, Tuple<ViewModel.LicencingStatus, Tuple<Tuple<int, int, int>, FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>>>>>, Unit>
		{
			public AboutSideWindow window;

			public override Unit Invoke(Tuple<bool, Tuple<bool, Tuple<ViewModel.LicencingStatus, Tuple<Tuple<int, int, int>, FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>>>>> tupledArg)
			{
				bool debugMode = tupledArg.Item1;
				bool testMode = tupledArg.Item2.Item1;
				ViewModel.LicencingStatus status = tupledArg.Item2.Item2.Item1;
				Tuple<int, int, int> version = tupledArg.Item2.Item2.Item2.Item1;
				FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string> translate = tupledArg.Item2.Item2.Item2.Item2;

				var textBlock = window.getTextBlock("headerTextBlock");
				textBlock.text.OnNext(translate.Invoke(Strings.menu_about));

				var appVersionTextBlock = window.getTextBlock("versionTextBlock");
				var versionStr = $"{translate.Invoke(Strings.about_version)} {version.Item1}.{version.Item2}.{version.Item3}";
				var versionParts = new List<string> { versionStr };
				if (testMode)
					versionParts.Add(window.pars.viewModel.GitSHA.Substring(0, 7));
				if (testMode)
					versionParts.Add("TEST MODE");
				if (debugMode)
					versionParts.Add("DEBUG MODE");
				// With version (2,5,1) and both flags set this gives "<about_version text> 2.5.1 -
				// <first 7 of GitSHA> - TEST MODE - DEBUG MODE"; with neither flag only the first
				// part shows.
				appVersionTextBlock.text.OnNext(string.Join(" - ", versionParts));

				var newyear = window.pars.viewModel.BuildDate == null ? 2019 : window.pars.viewModel.BuildDate.Value.Year;
				window.getTextBlock("CodeByRun").text.OnNext($"©{newyear} Contoso Corporation");
				window.getTextBlock("licencedToTextBlock").text.OnNext(translate.Invoke(Strings.about_licencedto));

				window.getTextBlock("upgradeTextBlock").text.OnNext(translate.Invoke(Strings.about_formoretools));

				var licenseTypeTextBlock = window.getTextBlock("licenceTypeTextBlock");
				string licenseType;
				if (status.IsNotLicenced)
				{
					licenseType = translate.Invoke(Strings.about_forpersonaluseonly);
				}
				else
				{
					// Reached only when IsNotLicenced is false, so the status is cast to the
					// Licenced case to read its licence details.
					var license = ((ViewModel.LicencingStatus.Licenced)status).Item;
					switch (license.licenceType.Tag)
					{
						case ViewModel.LicenceType.Tags.Acedemic:
							licenseType = translate.Invoke(Strings.about_acedemiclicence);
							break;
						case ViewModel.LicenceType.Tags.Business:
							licenseType = translate.Invoke(Strings.about_businesslicence);
							break;
						// Any licence tag other than Acedemic or Business, including ones added
						// later, falls back to the personal-licence text.
						default:
							licenseType = translate.Invoke(Strings.about_personallicence);
							break;
					}
				}
				licenseTypeTextBlock.text.OnNext(licenseType);

				var licenceeNameTextBlock = window.getTextBlock("LicenceeNameTextBlock");
				// An unlicensed status clears the licensee name to an empty string, so no name
				// from an earlier licence stays on screen.
				licenceeNameTextBlock.text.OnNext(status.IsNotLicenced ? "" : ((ViewModel.LicencingStatus.Licenced)status).Item.licenceeName);
				// F# represents Unit as null, so returning null completes the call.
				return null;
			}
		}

		internal sealed class LogoStyleUpdater : FSharpFunc<ViewModel.LicencingStatus, Unit>
		{
			public AboutSideWindow window;

			public override Unit Invoke(ViewModel.LicencingStatus status)
			{
				// Only a licensed status with the Acedemic tag counts as educational. An
				// unlicensed status gets the "pro" label but a separate fixed color below.
				bool isEducational = !status.IsNotLicenced && ((ViewModel.LicencingStatus.Licenced)status).Item.licenceType.Tag == ViewModel.LicenceType.Tags.Acedemic;

				var logoTypeTextBlock = window.getTextBlock("logoTypeTextBlock");
				logoTypeTextBlock.text.OnNext(isEducational ? "edu" : "pro");
				// Colors are chosen in this order: unlicensed gives the fixed color built here, an
				// educational licence gives magenta, and any other licence gives cyan.
				logoTypeTextBlock.color.OnNext(status.IsNotLicenced ? new Color(255, 162, 170, 175) : isEducational ? UIColors.magenta : UIColors.cyan);

				// The licensed-to lines and the upgrade text are never shown together; hideProRelatedUI decides
				// whether the applicable one shows at all.
				if (status.IsNotLicenced)
				{
					window.getContainer.Invoke("licencedToTextBlock").visible.OnNext(false);
					window.getContainer.Invoke("LicenceeNameTextBlock").visible.OnNext(false);
					window.getContainer.Invoke("upgradeTextBlock").visible.OnNext(!window.pars.hideProRelatedUI);
					return null;
				}
				window.getContainer.Invoke("licencedToTextBlock").visible.OnNext(!window.pars.hideProRelatedUI);
				window.getContainer.Invoke("LicenceeNameTextBlock").visible.OnNext(!window.pars.hideProRelatedUI);
				window.getContainer.Invoke("upgradeTextBlock").visible.OnNext(false);
				return null;
			}
		}

		/// <summary>
		/// Sets the upgrade text color from the button state's tag: tag 1 gives magenta, tag 2
		/// gives gray, and any other tag gives cyan.
		/// </summary>
		internal sealed class UpgradeColorUpdater : FSharpFunc<ButtonState, Unit>
		{
			public AboutSideWindow window;

			public override Unit Invoke(ButtonState state)
			{
				Color color;
				switch (state.Tag)
				{
					case 1:
						color = UIColors.magenta;
						break;
					case 2:
						color = UIColors.gray;
						break;
					default:
						color = UIColors.cyan;
						break;
				}
				window.getTextBlock("upgradeTextBlock").color.OnNext(color);
				return null;
			}
		}

		/// <summary>
		/// Adapts a no-argument action to a mouse handler. The MouseArgs are dropped and the action
		/// runs with the Unit value.
		/// </summary>
		internal sealed class MouseClickAdapter : FSharpFunc<MouseArgs, Unit>
		{
			public FSharpFunc<Unit, Unit> action;

			internal MouseClickAdapter(FSharpFunc<Unit, Unit> action)
			{
				this.action = action;
			}

			public override Unit Invoke(MouseArgs args)
			{
				return action.Invoke(null);
			}
		}

		internal sealed class ContentMarginUpdater : FSharpFunc<bool, Unit>
		{
			public AboutSideWindow window;

			/// <summary>
			/// Every call pushes the same margin tuple (12, 0, 12, 0) to the content container,
			/// whatever value arrives.
			/// </summary>
			public override Unit Invoke(bool showOnRight)
			{
				getContentContainer(window.aboutWindow).margin.OnNext(new Tuple<double, double, double, double>(12, 0, 12, 0));
				return null;
			}
		}

		internal sealed partial class OpenLinkHandler : FSharpFunc<MouseArgs, Unit>
		{
			public string url;
			public AboutSideWindow window;

			internal OpenLinkHandler(string url, AboutSideWindow window)
			{
				this.url = url;
				this.window = window;
			}

			/// <summary>
			/// Opening the link is passed to the openURL function from the window's parameters,
			/// using the URL captured at construction.
			/// </summary>
			public override Unit Invoke(MouseArgs args)
			{
				window.pars.openURL.Invoke(url);
				return null;
			}
		}

		internal sealed partial class ButtonStateImageUpdater : FSharpFunc<Tuple<bool, ButtonState>, Unit>
		{
			public string contentName;
			public BitmapImage normalImage;
			public BitmapImage activeImage;
			public AboutSideWindow window;

			internal ButtonStateImageUpdater(string contentName, BitmapImage normalImage, BitmapImage activeImage, AboutSideWindow window)
			{
				this.contentName = contentName;
				this.normalImage = normalImage;
				this.activeImage = activeImage;
				this.window = window;
			}

			/// <summary>
			/// The image is chosen only from the button state, tag 1 giving activeImage and any
			/// other tag normalImage. A new high-res value still re-runs the update and re-applies
			/// the current choice.
			/// </summary>
			public override Unit Invoke(Tuple<bool, ButtonState> tupledArg)
			{
				var state = tupledArg.Item2;
				var content = window.getContent.Invoke(contentName);
				if (content.IsImage)
				{
					var image = (Content.Image)content;
					image.Item2.OnNext(state.Tag == 1 ? activeImage : normalImage);
					return null;
				}
				// The named content has to be an Image. Any other content kind throws here instead
				// of being updated.
				throw new MatchFailureException("AboutWindow.fs", 199, 23);
			}
		}

		internal sealed class FadeInDefaults : FSharpFunc<Container, Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>
		{
			internal FadeInDefaults()
			{
			}

			/// <summary>
			/// The tuple holds the element, the opacity animation type, a start option of 0, a
			/// target of 1, two 1000 ms time spans and a linear ease, so the element fades from
			/// transparent to opaque over one second.
			/// </summary>
			public override Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase> Invoke(Container elem)
			{
				return new Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>(
					elem,
					AnimationType.Opacity,
					FSharpOption<double>.Some(0),
					1,
					FSharpOption<TimeSpan>.Some(TimeSpan.FromMilliseconds(1000)),
					new TimeSpan(0, 0, 0, 0, 1000),
					AnimationEase.Linear);
			}
		}
	}
}
