using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections.Concurrent;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;
using System.Net.Http;
using System.Reflection;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using SideWindowsCrossPlatform;
using Newtonsoft.Json;
using FSharp.Control.Reactive;
using static CrossPlatformUI;
using static UIUtilsCrossPlatform;

#if REPEATED_RENDERING // the attribute and childSubscriber stand in EpicPenUIImplementationUtils.cs; this is their other rendering, with the two helpers only it calls
[CompilationMapping(SourceConstructFlags.Module)]
#endif
public static partial class EpicPenUIImplementationUtils
{
#if REPEATED_RENDERING
    /// <summary>
    /// A previous child still present in children is kept. Otherwise its native control is removed
    /// and its entry dropped from newPrevChildren. Matching uses structural equality.
    /// </summary>
    internal static void RemoveChildIfAbsent<T>(FSharpFunc<T, Unit> removeChild, Content[] children, FSharpRef<Tuple<Content, T>[]> newPrevChildren, Content tupledArg0, T tupledArg1)
    {
        if (Array.Exists<Content>(children, (Content c) => tupledArg0.Equals(c, LanguagePrimitives.GenericEqualityComparer)))
            return;

        removeChild.Invoke(tupledArg1);
        newPrevChildren.contents =
            Array.FindAll(newPrevChildren.contents, entry =>
                !entry.Item1.Equals(tupledArg0, LanguagePrimitives.GenericEqualityComparer)
            );
    }

    /// <summary>
    /// Outer height is the second plus fourth margin components plus height, with a missing height
    /// counted as 0. Margin (0, 5, 0, 10) and height 30 give 45.
    /// </summary>
    internal static IObservable<double> ObserveOuterHeight(Container c) =>
        ObservableModule.map(
            FuncConvert.FromFunc<Tuple<Tuple<double, double, double, double>, FSharpOption<double>>, double>(
                t => t.Item1.Item2 + Operators.DefaultArg(t.Item2, 0) + t.Item1.Item4),
            ObservableModule.combineLatest(c.margin, c.height));

    /// <summary>
    /// On each emitted array, adds native controls for new children and removes those no longer
    /// listed. In a stack panel, each child's top margin also tracks the heights above it.
    /// </summary>
    [CompilationArgumentCounts(new[] { 4, 1 })]
    public static IDisposable childSubscriber<T>(
            FSharpFunc<Content, T> absToNative,
            FSharpFunc<T, Unit> addChild,
            FSharpFunc<T, Unit> removeChild,
            bool isStackPanel,
            IObservable<Content[]> children)
    {
        FSharpRef<Tuple<Content, T>[]> previousChildren = new FSharpRef<Tuple<Content, T>[]>(new Tuple<Content, T>[0]);
        FSharpRef<FSharpList<IDisposable>> childHeightDisp = new FSharpRef<FSharpList<IDisposable>>(FSharpList<IDisposable>.Empty);

        Func<Content[], FSharpRef<Tuple<Content, T>[]>, int, Content, Unit> ChildAdder = (currentChildren, newPrevChildren, i, child) =>
        {
            if (isStackPanel)
            {
                Func<IList<double>, double> StackHeightSum = arr => arr.Sum();
                var t = ((Func<int, Container[]>)(n => Array.ConvertAll(ArrayModule.Take(n, currentChildren), getContentContainer)));
                var heights = ((Func<Container[], IObservable<double>[]>)(cs => Array.ConvertAll(cs, ObserveOuterHeight)));

                // Child i's top offset is the summed outer heights of children 0..i-1. Heights 20
                // and 45 put the third child at 65.
                var childHeight = ObservableModule.map(FuncConvert.FromFunc(StackHeightSum), Observable.CombineLatest(heights(t(i))));

                Func<double, Unit> MarginTopSetter = h =>
                {
                    getContentContainer(child).marginPrivate.OnNext(Tuple.Create(0.0, h, 0.0, 0.0));
                    return null;
                };
                var childHeightObservableDisposable = robustSubscribe(FuncConvert.FromFunc(MarginTopSetter), childHeight);

                // Collected so the next update can dispose them before index positions change.
                childHeightDisp.contents = FSharpList<IDisposable>.Cons(childHeightObservableDisposable, childHeightDisp.contents);
            }
            // Children already shown keep their native control; only their margin binding is
            // renewed.
            if (ArrayModule.Exists(FuncConvert.FromFunc<Content, bool>(c => child.Equals(c, LanguagePrimitives.GenericEqualityComparer)), ((Func<Tuple<Content, T>[], Content[]>)(pc => Array.ConvertAll(pc, t => t.Item1)))(previousChildren.contents)))
                return null;

            var childNative = absToNative.Invoke(child);
            addChild.Invoke(childNative);

            FSharpRef<Tuple<Content, T>[]> target = newPrevChildren;
            var previous = newPrevChildren.contents;
            target.contents = ArrayModule.Append(new[] { Tuple.Create(child, childNative) }, previous);
            return null;
        };

        Func<Content[], Unit> ChildrenUpdater = currentChildren =>
        {
            // Additions and removals go to a copy. The removal pass still iterates the old
            // snapshot, which is replaced only at the end.
            FSharpRef<Tuple<Content, T>[]> newPrevChildren = new FSharpRef<Tuple<Content, T>[]>(ArrayModule.Copy(previousChildren.contents));
            // All height bindings are dropped because the child order, and with it every offset,
            // may have changed.
            foreach (var sub in childHeightDisp.contents) sub.Dispose();

            childHeightDisp.contents = FSharpList<IDisposable>.Empty;
            ArrayModule.IterateIndexed(FuncConvert.FromFunc<int, Content, Unit>((i, child) => ChildAdder(currentChildren, newPrevChildren, i, child)), currentChildren);

            foreach (var pc in previousChildren.contents) RemoveChildIfAbsent(removeChild, currentChildren, newPrevChildren, pc.Item1, pc.Item2);
            previousChildren.contents = newPrevChildren.contents;
            return null;
        };

        return robustSubscribe(FuncConvert.FromFunc(ChildrenUpdater), children);
    }
#endif
}
