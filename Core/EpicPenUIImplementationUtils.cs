using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using FSharp.Control.Reactive;

using static CrossPlatformUI;

[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class EpicPenUIImplementationUtils
{
  /// <summary> Determines how to update the children of a native UI element,
  /// given a stream of new abstract-UI children.  Whenever a child is added,
  /// the function absToNative is called on it to obtain the native
  /// representation of that child.  The child is then added to the parent using
  /// the addChild function.  Whenever a child is removed, it is removed from the
  /// parent using the removeChild function.</summary>
  /// <typeparam name='T'>The native UI element of that child.</typeparam>
  /// <param name='children'>Stream of new children AC-UI elements.</param>
  public static IDisposable childSubscriber<T>(FSharpFunc<Content, T> absToNative, FSharpFunc<T, Unit> addChild, FSharpFunc<T, Unit> removeChild, bool isStackPanel, IObservable<Content[]> children)
  {
    // The previous (previously seen) children of this abstract container.  We
    // use this so we can figure out where newly added children have been added,
    // and which children have been removed.  (Each item is a tuple of abstract
    // and native representations of the child.)
    FSharpRef<Tuple<Content, T>[]> previousChildren = new FSharpRef<Tuple<Content, T>[]>(ArrayModule.Empty<Tuple<Content, T>>());
    // To stack the children, each child's top margin must follow the heights
    // of the children before it.  We keep track of the subscriptions that set
    // the top margin (.y) of each child in this mutable list.
    FSharpRef<FSharpList<IDisposable>> childHeightDisp = new FSharpRef<FSharpList<IDisposable>>(FSharpList<IDisposable>.Empty);
    FSharpFunc<Content[], Unit> convertAndUpdateChildren = new ChildrenChangedHandler<T>(previousChildren, isStackPanel, addChild, absToNative, removeChild, childHeightDisp);
    return UIUtilsCrossPlatform.robustSubscribe<Content[]>(convertAndUpdateChildren, children);
  }

  /// <summary>
  /// Used with Map to get a fresh array holding the same pairs. This lets the new array change
  /// while the old one is still being iterated.
  /// </summary>
  class ChildPairIdentity<T> : FSharpFunc<Tuple<Content, T>, Tuple<Content, T>>
  {
    public override Tuple<Content, T> Invoke(Tuple<Content, T> x)
    {
      return x;
    }
  }

  class DisposeAction : FSharpFunc<IDisposable, Unit>
  {
    public override Unit Invoke(IDisposable o)
    {
      o.Dispose();
      return null;
    }
  }

  class DisposableCollector : FSharpFunc<IDisposable, Unit>
  {
    public DisposableCollector(FSharpRef<FSharpList<IDisposable>> childHeightDisp_)
    {
      childHeightDisp = childHeightDisp_;
    }

    FSharpRef<FSharpList<IDisposable>> childHeightDisp;
    public override Unit Invoke(IDisposable disp)
    {
      // Only collects the subscriptions so they can be disposed together on the next update. Their
      // order does not matter.
      childHeightDisp.Value = FSharpList<IDisposable>.Cons(disp, childHeightDisp.Value);
      return null;
    }
  }

  internal sealed partial class HeightListSelector : FSharpFunc<IList<double>, double>
  {
    public override double Invoke(IList<double> heights) => heights.Sum();
  }

  class ContentToContainer : FSharpFunc<Content, Container>
  {
    public override Container Invoke(Content content)
    {
      return CrossPlatformUI.getContentContainer(content);
    }
  }

  class MarginOffsetSum : FSharpFunc<Tuple<Tuple<double, double, double, double>, FSharpOption<double>>, double>
  {
    public override double Invoke(Tuple<Tuple<double, double, double, double>, FSharpOption<double>> tupledArg)
    {
      Tuple<double, double, double, double> margin = tupledArg.Item1;
      FSharpOption<double> height = tupledArg.Item2;
      // The offset of one child is its height, or 0 while it has none, plus its second and fourth
      // margin values. For example, height 20 with margin (0, 5, 0, 3) gives 28.
      return OptionModule.DefaultValue<double>(0.0, height) + margin.Item2 + margin.Item4;
    }
  }

  class ContainerOffsetObservable : FSharpFunc<Container, IObservable<double>>
  {
    public override IObservable<double> Invoke(Container c)
    {
      return ObservableModule.map<Tuple<Tuple<double, double, double, double>, FSharpOption<double>>, double>(
        new MarginOffsetSum(),
        ObservableModule.combineLatest<Tuple<double, double, double, double>, FSharpOption<double>>(c.margin, c.height));
    }
  }

  class ChildMarginSetter : FSharpFunc<double, Unit>
  {
    public ChildMarginSetter(Content child_)
    {
      child = child_;
    }

    Content child;
    public override Unit Invoke(double h)
    {
      // Replaces the whole margin with (0, h, 0, 0), so any other margin values the child had are
      // overwritten.
      CrossPlatformUI.getContentContainer(child).marginPrivate.OnNext(new Tuple<double, double, double, double>(0.0, h, 0.0, 0.0));
      return null;
    }
  }

  class PairToContent<T> : FSharpFunc<Tuple<Content, T>, Content>
  {
    public override Content Invoke(Tuple<Content, T> tupledArg)
    {
      return tupledArg.Item1;
    }
  }

  /// <summary>
  /// Runs on each new array of children: it resets the margin subscriptions, adds new children,
  /// removes missing ones, then stores the result.
  /// </summary>
  class ChildrenChangedHandler<T> : FSharpFunc<Content[], Unit>
  {
    public ChildrenChangedHandler(FSharpRef<Tuple<Content, T>[]> previousChildren_, bool isStackPanel_, FSharpFunc<T, Unit> addChild_, FSharpFunc<Content, T> absToNative_, FSharpFunc<T, Unit> removeChild_, FSharpRef<FSharpList<IDisposable>> childHeightDisp_)
    {
      previousChildren = previousChildren_;
      isStackPanel = isStackPanel_;
      addChild = addChild_;
      absToNative = absToNative_;
      removeChild = removeChild_;
      childHeightDisp = childHeightDisp_;
    }

    FSharpRef<Tuple<Content, T>[]> previousChildren;
    bool isStackPanel;
    FSharpFunc<T, Unit> addChild;
    FSharpFunc<Content, T> absToNative;
    FSharpFunc<T, Unit> removeChild;
    FSharpRef<FSharpList<IDisposable>> childHeightDisp;
    public override Unit Invoke(Content[] children)
    {
      // ****** STEP 1:  Prepare the update
      // 1.) Copy the previous children into a new list, which is updated as
      //       children are added and removed below.
      // 2.) Dispose the subscriptions that set the children's margins.
      // 3.) Create the function that collects the new subscriptions.

      // STEP 1:
      FSharpRef<Tuple<Content, T>[]> newPrevChildren = new FSharpRef<Tuple<Content, T>[]>(ArrayModule.Map<Tuple<Content, T>, Tuple<Content, T>>(new ChildPairIdentity<T>(), previousChildren.Value));

      // STEP 2:
      ListModule.Iterate<IDisposable>(new DisposeAction(), childHeightDisp.Value);
      // Clears the list after disposing it, so the next update never disposes these subscriptions
      // again.
      childHeightDisp.Value = FSharpList<IDisposable>.Empty;

      // STEP 3:
      FSharpRef<FSharpList<IDisposable>> childHeightDisp_ = childHeightDisp;
      FSharpFunc<IDisposable, Unit> addDisp = new DisposableCollector(childHeightDisp_);

      // ****** STEP 2:  Add the children that are new
      // Children that were already there are left in place.

      // We add each child one by one.
      ArrayModule.IterateIndexed<Content>(new ChildIndexAction<T>(isStackPanel, addChild, absToNative, previousChildren, children, newPrevChildren, addDisp), children);

      // ****** STEP 3:  Remove the children that are no longer there

      // We remove each child one by one.
      ArrayModule.Iterate<Tuple<Content, T>>(new ChildRemover<T>(removeChild, children, newPrevChildren), previousChildren.Value);

      // The stored children are replaced only after both passes. Adding reads the old value to
      // tell what is new, and removing iterates over it.
      previousChildren.Value = newPrevChildren.Value;
      return null;
    }
  }

  /// <summary>
  /// Handles one child at index i. In stacked layout it subscribes the child's top margin, then
  /// adds the child if it was not there before.
  /// </summary>
  class ChildIndexAction<T> : OptimizedClosures.FSharpFunc<int, Content, Unit>
  {
    public ChildIndexAction(bool isStackPanel_, FSharpFunc<T, Unit> addChild_, FSharpFunc<Content, T> absToNative_, FSharpRef<Tuple<Content, T>[]> previousChildren_, Content[] children_, FSharpRef<Tuple<Content, T>[]> newPrevChildren_, FSharpFunc<IDisposable, Unit> addDisp_)
    {
      isStackPanel = isStackPanel_;
      addChild = addChild_;
      absToNative = absToNative_;
      previousChildren = previousChildren_;
      children = children_;
      newPrevChildren = newPrevChildren_;
      addDisp = addDisp_;
    }

    bool isStackPanel;
    FSharpFunc<T, Unit> addChild;
    FSharpFunc<Content, T> absToNative;
    FSharpRef<Tuple<Content, T>[]> previousChildren;
    Content[] children;
    FSharpRef<Tuple<Content, T>[]> newPrevChildren;
    FSharpFunc<IDisposable, Unit> addDisp;
    public override Unit Invoke(int i, Content child)
    {
      // These subscriptions are rebuilt for every child on every update, kept ones included,
      // because a kept child may now have different children above it.
      if (isStackPanel)
      {
        // The top margin of this child follows the heights and margins of
        // all the children before it.
        Container[] containersBefore = ArrayModule.Map<Content, Container>(new ContentToContainer(), ArrayModule.Take<Content>(i, children));
        IObservable<double>[] offsets = ArrayModule.Map<Container, IObservable<double>>(new ContainerOffsetObservable(), containersBefore);
        // The top margin waits until every child above has reported an offset, because
        // combineLatestSeq emits only once all its sources have emitted. The list of offsets is
        // reduced to one value by HeightListSelector.
        IObservable<double> childTop = ObservableModule.map<IList<double>, double>(new HeightListSelector(), ObservableModule.combineLatestSeq<double>(offsets));
        addDisp.Invoke(UIUtilsCrossPlatform.robustSubscribe<double>(new ChildMarginSetter(child), childTop));
      }
      Content[] prevChildren = ArrayModule.Map<Tuple<Content, T>, Content>(new PairToContent<T>(), previousChildren.Value);

      // A child that was present in the previous update keeps its native element and is not
      // converted again.
      if (prevChildren.Contains(child))
        return null;

      T addedToParent = absToNative.Invoke(child);
      addChild.Invoke(addedToParent);
      // Added to the front of the array
      newPrevChildren.Value = ArrayModule.Append<Tuple<Content, T>>(new Tuple<Content, T>[] { new Tuple<Content, T>(child, addedToParent) }, newPrevChildren.Value);
      return null;
    }
  }

  /// <summary>
  /// Removes a previously shown child that is absent from the new array.
  /// </summary>
  class ChildRemover<T> : FSharpFunc<Tuple<Content, T>, Unit>
  {
    public ChildRemover(FSharpFunc<T, Unit> removeChild_, Content[] children_, FSharpRef<Tuple<Content, T>[]> newPrevChildren_)
    {
      removeChild = removeChild_;
      children = children_;
      newPrevChildren = newPrevChildren_;
    }

    FSharpFunc<T, Unit> removeChild;
    Content[] children;
    FSharpRef<Tuple<Content, T>[]> newPrevChildren;
    public override Unit Invoke(Tuple<Content, T> tupledArg)
    {
      Content prevChildContent = tupledArg.Item1;

      T prevChildNative = tupledArg.Item2;

      if (children.Contains(prevChildContent))
        return null;

      removeChild.Invoke(prevChildNative);
      // Drops every pair whose content equals the removed child, using the same Equals test as the
      // membership checks.
      newPrevChildren.Value = ArrayModule.Filter<Tuple<Content, T>>(new PairNotContentPredicate<T>(prevChildContent), newPrevChildren.Value);
      return null;
    }
  }

  class PairNotContentPredicate<T> : FSharpFunc<Tuple<Content, T>, bool>
  {
    public PairNotContentPredicate(Content prevChildContent_)
    {
      prevChildContent = prevChildContent_;
    }

    Content prevChildContent;
    public override bool Invoke(Tuple<Content, T> tupledArg)
    {
      Content newChildContent = tupledArg.Item1;

      return !newChildContent.Equals(prevChildContent);
    }
  }
}
