
/*
 * Keeps a native child collection in step with an observable array of abstract Content items,
 * builds a two-line tooltip element, and exposes a fixed set of colors. The nested FSharpFunc
 * subclasses are closures handed to F# and Rx helpers. childSubscriber creates two shared refs,
 * the tracked (content, native) pairs and the live height subscriptions, and gives them to a
 * ChildrenUpdater. On each emission the updater disposes the old height subscriptions, lets
 * IndexedChildAdder add unseen children and rewire stacking offsets, removes stale children
 * through RemoveChildIfAbsent, and then commits the working list. For stack panels, each child's
 * top margin slot is driven by the summed heights and vertical margins of its earlier siblings.
 */
using FSharp.Control.Reactive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
namespace Palette
{
  /// <summary>
  /// Holds shared color and point values, created once by the static constructor and read through
  /// the Colors accessors below.
  /// </summary>
  internal static class ColorConstants
  {
    internal static readonly CrossPlatformUI.Color Transparent;
    internal static readonly CrossPlatformUI.Color Green;
    internal static readonly CrossPlatformUI.Color Red;
    internal static readonly CrossPlatformUI.Color Black;
    internal static readonly CrossPlatformUI.Color White;
    internal static readonly CrossPlatformUI.Point Origin;
    internal static int ReservedCounter;

    /// <summary>
    /// The runtime runs this before the first access to any field, so readers never see unset
    /// values.
    /// </summary>
    static ColorConstants()
    {
      // The first constructor argument is 0 only for Transparent and 255 for every other color
      // here.
      ColorConstants.Transparent = new CrossPlatformUI.Color(0, 0, 0, 0);
      ColorConstants.Green = new CrossPlatformUI.Color(255, 0, 255, 0);
      ColorConstants.Red = new CrossPlatformUI.Color(255, 255, 0, 0);
      ColorConstants.Black = new CrossPlatformUI.Color(255, 0, 0, 0);
      ColorConstants.White = new CrossPlatformUI.Color(255, 255, 255, 255);
      ColorConstants.Origin = new CrossPlatformUI.Point(0.0, 0.0);
    }
  }
}

public static partial class CrossPlatformUI
{
  /// <summary>
  /// Identity closure over an optional Content: Invoke returns its argument unchanged, including
  /// None.
  /// </summary>
  [Serializable]
  internal sealed class WindowChildSelector : FSharpFunc<FSharpOption<CrossPlatformUI.Content>, FSharpOption<CrossPlatformUI.Content>>
  {
    [DebuggerNonUserCode]
    internal WindowChildSelector()
    {
    }

    public override FSharpOption<CrossPlatformUI.Content> Invoke(
      FSharpOption<CrossPlatformUI.Content> x)
    {
      return x;
    }
  }

  public static partial class EpicPenUIImplementationUtils
  {
    /// <summary>
    /// Removes one previously shown child if it no longer appears in the new children array,
    /// calling removeChild with its native object and dropping it from the working list
    /// newPrevChildren. The tracked list itself is left alone; ChildrenUpdater commits the working
    /// list afterwards.
    /// </summary>
    internal static void RemoveChildIfAbsent<T>(
      FSharpFunc<T, Unit> removeChild,
      CrossPlatformUI.Content[] children,
      FSharpRef<Tuple<CrossPlatformUI.Content, T>[]> newPrevChildren,
      CrossPlatformUI.Content previousChild,
      T previousNative)
    {
      // A null array throws ArgumentNullException with the parameter name "array", the same guard
      // used by the other helpers here.
      if (children == null)
        throw new ArgumentNullException("array");
      int length = children.Length;
      bool stillPresent = false;
      int index = 0;
      while (!stillPresent && index < length)
      {
        CrossPlatformUI.Content content = children[index];
        // Structural equality through GenericEqualityComparer, so a distinct but equal Content
        // instance counts as still present and is not removed.
        stillPresent = previousChild.Equals((object) content, LanguagePrimitives.GenericEqualityComparer);
        ++index;
      }
      if (stillPresent)
        return;
      Trace.TraceInformation("removeChild");
      removeChild.Invoke(previousNative);
      // The filter drops every entry equal to previousChild from the working copy, so duplicate
      // equal entries all go in one call.
      newPrevChildren.contents = ArrayModule.Filter<Tuple<CrossPlatformUI.Content, T>>(new CrossPlatformUI.EpicPenUIImplementationUtils.ChildNotEqualFilter<T>(previousChild), newPrevChildren.contents);
    }

    /// <summary>
    /// Emits only after both margin and height have produced a value, because combineLatest waits for each
    /// source.
    /// </summary>
    internal static IObservable<double> CombinedHeightObservable(CrossPlatformUI.Container c)
    {
      CrossPlatformUI.EpicPenUIImplementationUtils.PaddingHeightCombiner combiner = new CrossPlatformUI.EpicPenUIImplementationUtils.PaddingHeightCombiner();
      // Each combined (margin, height) pair is mapped by PaddingHeightCombiner to height plus the
      // second and fourth margin slots.
      return ObservableModule.map<Tuple<Tuple<double, double, double, double>, FSharpOption<double>>, double>(combiner, ObservableModule.combineLatest<Tuple<double, double, double, double>, FSharpOption<double>>(c.margin, c.height));
    }

    /// <summary>
    /// Subscribes to a stream of child arrays and turns each emission into addChild and removeChild
    /// calls on native objects made by absToNative. The returned IDisposable is the one
    /// robustSubscribe gives back for that subscription.
    /// </summary>
    public static IDisposable childSubscriber<T>(
      FSharpFunc<CrossPlatformUI.Content, T> absToNative,
      FSharpFunc<T, Unit> addChild,
      FSharpFunc<T, Unit> removeChild,
      bool isStackPanel,
      IObservable<CrossPlatformUI.Content[]> children)
    {
      // The tracked list starts empty, so the first emission adds every child it contains.
      FSharpRef<Tuple<CrossPlatformUI.Content, T>[]> previousChildren = new FSharpRef<Tuple<CrossPlatformUI.Content, T>[]>(new Tuple<CrossPlatformUI.Content, T>[0]);
      // Holds the per-child height subscriptions made for stack panels, so the next emission can
      // dispose them before building new ones.
      FSharpRef<FSharpList<IDisposable>> childHeightDisp = new FSharpRef<FSharpList<IDisposable>>(FSharpList<IDisposable>.Empty);
      return UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.Content[]>(new CrossPlatformUI.EpicPenUIImplementationUtils.ChildrenUpdater<T>(absToNative, addChild, removeChild, isStackPanel, previousChildren, childHeightDisp), children);
    }

    /// <summary>
    /// Builds a stack panel of two text blocks: the main text and an optional bold note. The child
    /// array is fixed, and each update changes only the texts, the heights and the visible flags.
    /// </summary>
    public static CrossPlatformUI.Content createTooltipElement(
      IObservable<Tuple<string, FSharpOption<string>>> toolTip)
    {
      CrossPlatformUI.Container textContainer = CrossPlatformUI.createNewContainer();
      CrossPlatformUI.TextBlock textBlock = CrossPlatformUI.createNewTextBlock();
      CrossPlatformUI.Container noteContainer = CrossPlatformUI.createNewContainer();
      CrossPlatformUI.TextBlock noteBlock = CrossPlatformUI.createNewTextBlock();
      // Font weight is set once here; TooltipTextUpdater changes only text, height, visibility and
      // margin afterwards.
      noteBlock.fontWeight.OnNext(FontWeight.Bold);
      CrossPlatformUI.Container panelContainer = CrossPlatformUI.createNewContainer();
      // A BehaviorSubject gives its current value to each new subscriber at once, so whoever
      // renders the stack panel receives the two-item array immediately.
      BehaviorSubject<CrossPlatformUI.Content[]> children = new BehaviorSubject<CrossPlatformUI.Content[]>(new CrossPlatformUI.Content[2]
      {
        CrossPlatformUI.Content.NewTextBlock(textContainer, textBlock),
        CrossPlatformUI.Content.NewTextBlock(noteContainer, noteBlock)
      });
      // Each tooltip value is written into the four objects created above, which is why the
      // children array never needs a new emission.
      UIUtilsCrossPlatform.robustSubscribe<Tuple<string, FSharpOption<string>>>(new CrossPlatformUI.EpicPenUIImplementationUtils.TooltipTextUpdater(textContainer, textBlock, noteContainer, noteBlock), toolTip);
      return CrossPlatformUI.Content.NewStackPanel(panelContainer, children);
    }

    [Serializable]
    internal sealed partial class HeightAggregator : FSharpFunc<IList<double>, double>
    {
      [DebuggerNonUserCode]
      internal HeightAggregator()
      {
      }

      /// <summary>
      /// Sums the latest combined heights of the earlier siblings; an empty list sums to 0.
      /// </summary>
      public override double Invoke(IList<double> heights) => Enumerable.Sum(heights);
    }

    [Serializable]
    internal sealed class ChildHeightSetter : FSharpFunc<double, Unit>
    {
      /// <summary>
      /// The child whose top margin slot this setter drives.
      /// </summary>
      public CrossPlatformUI.Content child;

      [DebuggerNonUserCode]
      internal ChildHeightSetter(CrossPlatformUI.Content child) => this.child = child;

      /// <summary>
      /// Writes h into the second slot of the child's marginPrivate tuple and zeroes the other three slots.
      /// </summary>
      public override Unit Invoke(double h)
      {
        Tuple<double, double, double, double> contents = CrossPlatformUI.getContentContainer(this.child).margin.Value;
        CrossPlatformUI.getContentContainer(this.child).marginPrivate.OnNext(new Tuple<double, double, double, double>(0.0, h, 0.0, 0.0));
        // F# unit is represented as null, so returning null ends the closure with no value.
        return null;
      }
    }

    /// <summary>
    /// Per-child step of ChildrenUpdater, called with each index and child. For stack panels it
    /// wires the child's vertical offset; then it adds the child natively if it was not shown
    /// before.
    /// </summary>
    [Serializable]
    internal sealed class IndexedChildAdder<T> : OptimizedClosures.FSharpFunc<int, CrossPlatformUI.Content, Unit>
    {
      public FSharpFunc<CrossPlatformUI.Content, T> absToNative;
      public FSharpFunc<T, Unit> addChild;
      public bool isStackPanel;
      public FSharpRef<Tuple<CrossPlatformUI.Content, T>[]> previousChildren;
      public FSharpRef<FSharpList<IDisposable>> childHeightDisp;
      public CrossPlatformUI.Content[] children;
      public FSharpRef<Tuple<CrossPlatformUI.Content, T>[]> newPrevChildren;

      [DebuggerNonUserCode]
      internal IndexedChildAdder(
        FSharpFunc<CrossPlatformUI.Content, T> absToNative,
        FSharpFunc<T, Unit> addChild,
        bool isStackPanel,
        FSharpRef<Tuple<CrossPlatformUI.Content, T>[]> previousChildren,
        FSharpRef<FSharpList<IDisposable>> childHeightDisp,
        CrossPlatformUI.Content[] children,
        FSharpRef<Tuple<CrossPlatformUI.Content, T>[]> newPrevChildren)
      {
        this.absToNative = absToNative;
        this.addChild = addChild;
        this.isStackPanel = isStackPanel;
        this.previousChildren = previousChildren;
        this.childHeightDisp = childHeightDisp;
        this.children = children;
        this.newPrevChildren = newPrevChildren;
      }

      public override Unit Invoke(int i, CrossPlatformUI.Content child)
      {
        if (this.isStackPanel)
        {
          CrossPlatformUI.EpicPenUIImplementationUtils.HeightAggregator aggregator = new CrossPlatformUI.EpicPenUIImplementationUtils.HeightAggregator();
          // Takes the first i children, the siblings above this one; for i = 0 the array is empty.
          CrossPlatformUI.Content[] earlierSiblings = ArrayModule.Take<CrossPlatformUI.Content>(i, this.children);
          if (earlierSiblings == null)
            throw new ArgumentNullException("array");
          CrossPlatformUI.Container[] earlierContainers = new CrossPlatformUI.Container[earlierSiblings.Length];
          for (int j = 0; j < earlierContainers.Length; ++j)
            earlierContainers[j] = CrossPlatformUI.getContentContainer(earlierSiblings[j]);
          if (earlierContainers == null)
            throw new ArgumentNullException("array");
          IObservable<double>[] heightSources = new IObservable<double>[earlierContainers.Length];
          for (int j = 0; j < heightSources.Length; ++j)
            heightSources[j] = CrossPlatformUI.EpicPenUIImplementationUtils.CombinedHeightObservable(earlierContainers[j]);
          // Example: if sibling 0 has margin (0,10,0,5) and height Some 30 and sibling 1 has
          // margin (0,0,0,0) and height Some 20, child 2 receives 45 + 20 = 65 and its
          // marginPrivate becomes (0,65,0,0).
          IDisposable heightSubscription = UIUtilsCrossPlatform.robustSubscribe<double>(new CrossPlatformUI.EpicPenUIImplementationUtils.ChildHeightSetter(child), ObservableModule.map<IList<double>, double>(aggregator, Observable.CombineLatest<double>((IEnumerable<IObservable<double>>) heightSources)));
          // Stored in the shared list so the next ChildrenUpdater run disposes it; offsets are
          // rebuilt this way for every child on each emission, not only for new ones.
          this.childHeightDisp.contents = FSharpList<IDisposable>.Cons(heightSubscription, this.childHeightDisp.contents);
        }
        // Presence is checked against the committed tracked list, not newPrevChildren, so
        // additions made earlier in this same pass do not count.
        Tuple<CrossPlatformUI.Content, T>[] previous = this.previousChildren.contents;
        if (previous == null)
          throw new ArgumentNullException("array");
        CrossPlatformUI.Content[] previousContents = new CrossPlatformUI.Content[previous.Length];
        for (int index = 0; index < previousContents.Length; ++index)
          previousContents[index] = previous[index].Item1;
        if (previousContents == null)
          throw new ArgumentNullException("array");
        bool alreadyShown = false;
        int position = 0;
        while (!alreadyShown && position < previousContents.Length)
        {
          CrossPlatformUI.Content content = previousContents[position];
          alreadyShown = child.Equals((object) content, LanguagePrimitives.GenericEqualityComparer);
          ++position;
        }
        // A child already shown keeps its native object; only its offset subscription above was
        // renewed.
        if (alreadyShown)
          return null;
        // The native object is created only for children that are added, and the same object is
        // stored so removeChild later gets it back.
        T native = this.absToNative.Invoke(child);
        Trace.TraceInformation("addChild");
        this.addChild.Invoke(native);
        // Append puts the new pair before the existing entries, so the order of the tracked list
        // does not follow display order.
        this.newPrevChildren.contents = ArrayModule.Append<Tuple<CrossPlatformUI.Content, T>>(new Tuple<CrossPlatformUI.Content, T>[1]
        {
          new Tuple<CrossPlatformUI.Content, T>(child, native)
        }, this.newPrevChildren.contents);
        return null;
      }
    }

    /// <summary>
    /// The subscriber closure built by childSubscriber, holding the shared refs for the tracked
    /// pairs and the height subscriptions across emissions.
    /// </summary>
    [Serializable]
    internal sealed class ChildrenUpdater<T> : FSharpFunc<CrossPlatformUI.Content[], Unit>
    {
      public FSharpFunc<CrossPlatformUI.Content, T> absToNative;
      public FSharpFunc<T, Unit> addChild;
      public FSharpFunc<T, Unit> removeChild;
      public bool isStackPanel;
      public FSharpRef<Tuple<CrossPlatformUI.Content, T>[]> previousChildren;
      public FSharpRef<FSharpList<IDisposable>> childHeightDisp;

      [DebuggerNonUserCode]
      internal ChildrenUpdater(
        FSharpFunc<CrossPlatformUI.Content, T> absToNative,
        FSharpFunc<T, Unit> addChild,
        FSharpFunc<T, Unit> removeChild,
        bool isStackPanel,
        FSharpRef<Tuple<CrossPlatformUI.Content, T>[]> previousChildren,
        FSharpRef<FSharpList<IDisposable>> childHeightDisp)
      {
        this.absToNative = absToNative;
        this.addChild = addChild;
        this.removeChild = removeChild;
        this.isStackPanel = isStackPanel;
        this.previousChildren = previousChildren;
        this.childHeightDisp = childHeightDisp;
      }

      /// <summary>
      /// Each emission diffs the new children against the tracked ones. Work goes into a copy,
      /// "newPrevChildren", and is committed at the end, so the adder's presence checks below still see
      /// the old tracked list.
      /// </summary>
      public override Unit Invoke(CrossPlatformUI.Content[] children)
      {
        Tuple<CrossPlatformUI.Content, T>[] previous = this.previousChildren.contents;
        if (previous == null)
          throw new ArgumentNullException("array");
        // Copies the tracked array element by element so the working list can be replaced and
        // filtered without touching the committed one.
        Tuple<CrossPlatformUI.Content, T>[] previousCopy = new Tuple<CrossPlatformUI.Content, T>[previous.Length];
        for (int index = 0; index < previousCopy.Length; ++index)
          previousCopy[index] = previous[index];
        FSharpRef<Tuple<CrossPlatformUI.Content, T>[]> newPrevChildren = new FSharpRef<Tuple<CrossPlatformUI.Content, T>[]>(previousCopy);
        FSharpList<IDisposable> remaining = this.childHeightDisp.contents;
        // Walks the F# list of height subscriptions; the empty list has a null TailOrNull, so no
        // subscriptions means no iterations.
        for (FSharpList<IDisposable> tailOrNull = remaining.TailOrNull; tailOrNull != null; tailOrNull = remaining.TailOrNull)
        {
          IDisposable disposable = remaining.HeadOrDefault;
          disposable.Dispose();
          remaining = tailOrNull;
        }
        // Cleared before the adder runs, since the adder conses the fresh subscriptions onto this
        // same ref.
        this.childHeightDisp.contents = FSharpList<IDisposable>.Empty;
        // Additions run before removals; a child present in both the old and the new arrays is
        // neither added nor removed.
        ArrayModule.IterateIndexed<CrossPlatformUI.Content>(new CrossPlatformUI.EpicPenUIImplementationUtils.IndexedChildAdder<T>(this.absToNative, this.addChild, this.isStackPanel, this.previousChildren, this.childHeightDisp, children, newPrevChildren), children);
        // Still the committed list, because the adder writes only to newPrevChildren.
        Tuple<CrossPlatformUI.Content, T>[] previousEntries = this.previousChildren.contents;
        if (previousEntries == null)
          throw new ArgumentNullException("array");
        for (int index = 0; index < previousEntries.Length; ++index)
        {
          Tuple<CrossPlatformUI.Content, T> entry = previousEntries[index];
          // Each previously tracked child missing from the new array is removed natively and
          // filtered out of the working list.
          CrossPlatformUI.EpicPenUIImplementationUtils.RemoveChildIfAbsent<T>(this.removeChild, children, newPrevChildren, entry.Item1, entry.Item2);
        }
        // Committing last makes the working list, with its additions and removals, the baseline
        // for the next emission.
        this.previousChildren.contents = newPrevChildren.contents;
        return null;
      }
    }

    /// <summary>
    /// Turns one sibling's margin and optional height into the vertical space it takes, for the
    /// stacking offsets.
    /// </summary>
    [Serializable]
    internal sealed class PaddingHeightCombiner : FSharpFunc<Tuple<Tuple<double, double, double, double>, FSharpOption<double>>, double>
    {
      [DebuggerNonUserCode]
      internal PaddingHeightCombiner()
      {
      }

      /// <summary>
      /// Height plus the second and fourth slots of margin, with a missing height counted as 0.
      /// Example: margin (0,10,0,5) with Some 30 gives 45. With None it gives 15.
      /// </summary>
      public override double Invoke(
        Tuple<Tuple<double, double, double, double>, FSharpOption<double>> marginAndHeight)
      {
        Tuple<double, double, double, double> margin = marginAndHeight.Item1;
        FSharpOption<double> height = marginAndHeight.Item2;
        double marginTop = margin.Item2;
        double marginBottom = margin.Item4;
        return OptionModule.DefaultValue<double>(0.0, height) + marginTop + marginBottom;
      }
    }

    /// <summary>
    /// Predicate for ArrayModule.Filter that keeps tracked pairs whose content is not structurally
    /// equal to removedChild.
    /// </summary>
    [Serializable]
    internal sealed class ChildNotEqualFilter<T> : FSharpFunc<Tuple<CrossPlatformUI.Content, T>, bool>
    {
      public CrossPlatformUI.Content removedChild;

      [DebuggerNonUserCode]
      internal ChildNotEqualFilter(CrossPlatformUI.Content removedChild) => this.removedChild = removedChild;

      public override bool Invoke(Tuple<CrossPlatformUI.Content, T> entry)
      {
        CrossPlatformUI.Content content = entry.Item1;
        // The same GenericEqualityComparer test as the presence checks, so removal and lookup
        // agree on what counts as the same child.
        return !content.Equals((object) this.removedChild, LanguagePrimitives.GenericEqualityComparer);
      }
    }

    /// <summary>
    /// Closure that pushes each tooltip value into the text blocks and containers created by
    /// createTooltipElement.
    /// </summary>
    [Serializable]
    internal sealed class TooltipTextUpdater : 
      FSharpFunc<Tuple<string, FSharpOption<string>>, Unit>
    {
      public CrossPlatformUI.Container textContainer;
      public CrossPlatformUI.TextBlock textBlock;
      public CrossPlatformUI.Container noteContainer;
      public CrossPlatformUI.TextBlock noteBlock;

      [DebuggerNonUserCode]
      internal TooltipTextUpdater(
        CrossPlatformUI.Container textContainer,
        CrossPlatformUI.TextBlock textBlock,
        CrossPlatformUI.Container noteContainer,
        CrossPlatformUI.TextBlock noteBlock)
      {
        this.textContainer = textContainer;
        this.textBlock = textBlock;
        this.noteContainer = noteContainer;
        this.noteBlock = noteBlock;
      }

      /// <summary>
      /// With no note, the second line is given height 0 and visible is set to false, and the first
      /// line's spacing is zeroed. With a note, the note is shown in parentheses, its height option
      /// is cleared, visible is set to true, and the first line gets 2.0 in the fourth slot to separate
      /// the lines.
      /// </summary>
      public override Unit Invoke(
        Tuple<string, FSharpOption<string>> textAndNote)
      {
        string text = textAndNote.Item1;
        FSharpOption<string> note = textAndNote.Item2;
        this.textBlock.text.OnNext(text);
        // F# represents None as null here, so this branch handles a tooltip with no note; the note
        // block's text is left as it was and is only hidden.
        if (note == null)
        {
          this.noteContainer.height.OnNext(FSharpOption<double>.Some(0.0));
          this.noteContainer.visible.OnNext(false);
          this.textContainer.margin.OnNext(new Tuple<double, double, double, double>(0.0, 0.0, 0.0, 0.0));
          return null;
        }
        string toFormat = note.Value;
        // Wraps the note in parentheses through an F# format string; for example, the note "beta"
        // becomes "(beta)".
        this.noteBlock.text.OnNext(PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("(%s)")).Invoke(toFormat));
        // Pushing null sends None, which clears the fixed height of 0 set by the no-note branch.
        this.noteContainer.height.OnNext(null);
        this.noteContainer.visible.OnNext(true);
        this.textContainer.margin.OnNext(new Tuple<double, double, double, double>(0.0, 0.0, 0.0, 2.0));
        return null;
      }
    }
  }

  /// <summary>
  /// Public read-only access to the shared color instances; the first read runs the ColorConstants
  /// static constructor, and every later read returns the same stored value.
  /// </summary>
  public static class Colors
  {
    public static CrossPlatformUI.Color transparent => Palette.ColorConstants.Transparent;

    public static CrossPlatformUI.Color green => Palette.ColorConstants.Green;

    public static CrossPlatformUI.Color red => Palette.ColorConstants.Red;

    public static CrossPlatformUI.Color black => Palette.ColorConstants.Black;

    public static CrossPlatformUI.Color white => Palette.ColorConstants.White;
  }
}
