/*
 * Turns cross-platform animation requests into WPF storyboards, and supplies small F# function
 * objects for wiring routed events. AnimationQueueHandler takes a list of request tuples
 * (container, type, optional from, to, optional delay, duration, ease). It passes each request to
 * ApplyAnimationStep, then maps each one through AnimationTimelineBuilder to an optional list of
 * timelines. The None results are dropped, the rest are flattened, and they run together in one
 * Storyboard. The event helpers turn curried F# callbacks into RoutedEventHandler delegates and
 * detach handlers from Loaded.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using System.Windows.Controls;
using System.Windows.Media;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows.Media.Animation;
using static CrossPlatformUI;
using WPFInkCanvas = System.Windows.Controls.InkCanvas;
using System.Windows.Media.TextFormatting;
using Dispatcher = System.Windows.Threading.Dispatcher;
using System.Windows.Threading;
using DispatcherPriority = System.Windows.Threading.DispatcherPriority;
using SWC = System.Windows.Controls;
using AnimationTuple = System.Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<System.TimeSpan>, System.TimeSpan, CrossPlatformUI.AnimationEase>;

public static partial class CrossPlatformUIToWPF
{

  internal sealed class LoadedHandlerRemover : FSharpFunc<RoutedEventHandler, Unit>
  {
    public FrameworkElement grid;

    internal LoadedHandlerRemover(FrameworkElement grid)
    {
      this.grid = grid;
    }

    /// <summary>
    /// Detaches the given handler from the stored element's Loaded event; delegate removal matches
    /// by equality, so it only takes effect for the same handler that was attached.
    /// </summary>
    public override Unit Invoke(RoutedEventHandler eventDelegate)
    {
      grid.Loaded -= eventDelegate;
      // Null is how F# represents the unit value.
      return null;
    }
  }

  internal sealed class RoutedEventInvoker
  {
    public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

    public RoutedEventInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      this.callback = callback;
    }

    internal void Invoke(object sender, RoutedEventArgs args)
    {
      // InvokeFast applies both curried arguments in one call instead of applying sender and then
      // calling the returned function with args.
      FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
  }

  internal sealed class RoutedEventDelegateFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
  {
    internal RoutedEventDelegateFactory()
    {
    }

    public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
    {
      // Each call builds a new invoker, so two calls with the same callback give delegates that
      // are not equal; detaching needs the exact delegate that was returned here.
      RoutedEventHandler eventDelegate = new RoutedEventHandler(new RoutedEventInvoker(callback).Invoke);
      return eventDelegate;
    }
  }

  internal sealed class LoadedSignalForwarder
  {
    public CrossPlatformUI.Container container;

    public LoadedSignalForwarder(CrossPlatformUI.Container container)
    {
      this.container = container;
    }

    /// <summary>
    /// Only the event args are taken and they are ignored; every Loaded event pushes null into the
    /// container's loaded subject.
    /// </summary>
    internal void Invoke(RoutedEventArgs args)
    {
      container.loaded.OnNext(null);
    }
  }

  internal sealed class DoubleAnimationFactory : FSharpFunc<int, DoubleAnimation>
  {
    public FSharpOption<System.TimeSpan> delay;
    public System.TimeSpan duration;
    public ExponentialEase ease;

    internal DoubleAnimationFactory(FSharpOption<System.TimeSpan> delay, System.TimeSpan duration, ExponentialEase ease)
    {
      this.delay = delay;
      this.duration = duration;
      this.ease = ease;
    }

    /// <summary>
    /// The int argument only drives how many animations a list map produces. With no From, each
    /// animation starts at the property's current value and runs to 1.0. A None delay becomes a
    /// BeginTime of zero, and a null ease gives linear timing.
    /// </summary>
    public override DoubleAnimation Invoke(int _unused)
    {
      DoubleAnimation animation = new DoubleAnimation(1.0, new System.Windows.Duration(duration));
      animation.BeginTime = OptionModule.DefaultValue(System.TimeSpan.Zero, delay);
      animation.EasingFunction = ease;
      return animation;
    }
  }

  internal sealed class AnimationTimelineBuilder : FSharpFunc<AnimationTuple, FSharpOption<FSharpList<Timeline>>>
  {
    internal AnimationTimelineBuilder()
    {
    }

    public override FSharpOption<FSharpList<Timeline>> Invoke(AnimationTuple request)
    {
      Container nativeContainer = request.Item1;
      AnimationType animationType = request.Item2;
      FSharpOption<double> fromValue = request.Item3;
      double toValue = request.Item4;
      FSharpOption<System.TimeSpan> delay = request.Item5;
      System.TimeSpan duration = request.Item6;
      AnimationEase animEase = request.Item7;
      // The factor of 1 leaves the duration unchanged, so 250 ms stays 250 ms; changing the factor
      // would scale every timeline built here.
      System.TimeSpan actualDuration = TimeSpan.FromMilliseconds(duration.TotalMilliseconds * 1);

      // The container's getNativeContainer option and the value its function returns must both be
      // present, and the result must be a FrameworkElement, or this line throws.
      FrameworkElement element = (System.Windows.FrameworkElement)nativeContainer.getNativeContainer.Value.Invoke(null).Value;
      ExponentialEase ease = null;
      // Only the Expodential case sets an ease, using its value as the exponent; every other ease
      // case leaves it null, which means linear interpolation.
      if (animEase is AnimationEase.Expodential expodential)
      {
        ease = new ExponentialEase();
        ease.Exponent = expodential.Item;
      }
      switch (animationType.Tag)
      {
        case AnimationType.Tags.Opacity:
        case AnimationType.Tags.Width:
          {
            DoubleAnimation animation = new DoubleAnimation();
            // A None from-value becomes a null From, so the animation starts from the element's
            // current Opacity or Width.
            animation.From = (fromValue == null) ? (double?)null : fromValue.Value;
            animation.EasingFunction = ease;
            animation.Duration = new System.Windows.Duration(actualDuration);
            animation.BeginTime = OptionModule.DefaultValue(System.TimeSpan.Zero, delay);

            DependencyProperty propToAnimate;
            switch (animationType.Tag)
            {
              case AnimationType.Tags.Opacity:
                // Set the animation to target the Opacity property.
                propToAnimate = System.Windows.UIElement.OpacityProperty;
                break;
              case AnimationType.Tags.Width:
                // Set the animation to target the width property.
                propToAnimate = System.Windows.FrameworkElement.WidthProperty;
                break;
              default:
                // This is unreachable, because the outer switch only lets Opacity and Width
                // into this block.
                throw new MatchFailureException(@"\\Mac\Dropbox\Projects\Epic Pen Projects\EpicPen\EpicPenUI.Win\CrossPlatformUIToWPF.fs", 229, 34);
            }
            animation.To = toValue;
            Storyboard.SetTarget(animation, element);
            Storyboard.SetTargetProperty(animation, new PropertyPath(propToAnimate));
            return FSharpOption<FSharpList<Timeline>>.Some(FSharpList<Timeline>.Cons(animation, FSharpList<Timeline>.Empty));
          }
        case AnimationType.Tags.Scale:
          {
            // Range(1, 2) yields two values, so this list always holds exactly two animations. All
            // of them share the delay, duration and ease, and they ignore the requested from and
            // to values, always animating to 1.0.
            FSharpList<DoubleAnimation> animations = ListModule.Map(new DoubleAnimationFactory(delay, actualDuration, ease), ListModule.OfSeq(Enumerable.Range(1, 2)));
            foreach (var anim in animations)
            {
              Storyboard.SetTarget(anim, element);
            }
            // Index 0 drives ScaleX and index 1 drives ScaleY; these paths assume the element's
            // RenderTransform exposes ScaleX and ScaleY.
            Storyboard.SetTargetProperty(animations[0], new PropertyPath("RenderTransform.ScaleX"));
            Storyboard.SetTargetProperty(animations[1], new PropertyPath("RenderTransform.ScaleY"));
            return FSharpOption<FSharpList<Timeline>>.Some(ListModule.OfSeq(animations.Cast<Timeline>()));
          }
        default:
          // All remaining animation types are built by CreateMarginAnimation, whose None result
          // adds no timelines.
          return CreateMarginAnimation(fromValue, toValue, delay, animationType, actualDuration, element, ease, null);
      }
    }
  }

  internal sealed class TimelineOptionIdentity : FSharpFunc<FSharpOption<FSharpList<Timeline>>, FSharpOption<FSharpList<Timeline>>>
  {
    internal TimelineOptionIdentity()
    {
    }

    /// <summary>
    /// Used with Choose, this identity keeps the lists wrapped in Some and drops the None entries.
    /// </summary>
    public override FSharpOption<FSharpList<Timeline>> Invoke(FSharpOption<FSharpList<Timeline>> x)
    {
      return x;
    }
  }

  internal sealed class AnimationQueueHandler : FSharpFunc<FSharpList<AnimationTuple>, Unit>
  {
    internal AnimationQueueHandler()
    {
    }

    public override Unit Invoke(FSharpList<AnimationTuple> anims)
    {
      foreach (var anim in anims)
      {
        // Every request goes through ApplyAnimationStep in list order before any timeline is built
        // or the storyboard starts.
        ApplyAnimationStep(anim.Item1, anim.Item2, anim.Item3, anim.Item4, anim.Item5, anim.Item6, anim.Item7);
      }
      FSharpList<FSharpOption<FSharpList<Timeline>>> animsAsWPFList = ListModule.Map(new AnimationTimelineBuilder(), anims);
      var storyboard = new Storyboard();
      // Convert the animations to a Storyboard.
      var underlyingWPFAnims = ListModule.Concat(ListModule.Choose(new TimelineOptionIdentity(), animsAsWPFList));
      foreach (var animation in underlyingWPFAnims)
      {
        storyboard.Children.Add(animation);
      }
      // All timelines start together in one storyboard, so the only staggering comes from each
      // timeline's own BeginTime; an empty request list still begins an empty storyboard.
      storyboard.Begin();
      return null;
    }
  }

  internal sealed partial class ContainerSubscriber : OptimizedClosures.FSharpFunc<IObservable<FSharpOption<UIElement>>, FrameworkElement, Unit>
  {
    public FSharpOption<CrossPlatformUI.Window> win;
    /// <summary>
    /// Being an F# ref cell, this list of disposables is shared with any other code that holds the
    /// same cell, and it sees the replacements that code makes.
    /// </summary>
    public FSharpRef<FSharpList<IDisposable>> dispList;
    public FSharpTypeFunc optionToNullable;
    public CrossPlatformUI.Container abs;

    internal ContainerSubscriber(FSharpOption<CrossPlatformUI.Window> win, FSharpRef<FSharpList<IDisposable>> dispList, FSharpTypeFunc optionToNullable, CrossPlatformUI.Container container)
    {
      this.win = win;
      this.dispList = dispList;
      this.optionToNullable = optionToNullable;
      // The container argument is stored in the field named abs.
      this.abs = container;
    }
  }
}
