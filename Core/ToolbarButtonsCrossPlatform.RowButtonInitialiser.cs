/*
 * Adapts a row-button setup routine into a two-argument F# function: the constructor captures
 * eleven shared values, and each Invoke forwards them with an index and row button to
 * intialiseRowButton.
 */
using static CrossPlatformUI;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using static ToolbarButtonUtilsCrossPlatform;

public static partial class ToolbarButtonsCrossPlatform
{
    internal sealed partial class RowButtonInitialiser<a, b, c> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, ToolbarButtonUtilsCrossPlatform.RowButton, Unit>
    {
        /// <summary>
        /// The tuple nests its last four values in Rest because System.Tuple holds at most seven
        /// items before its TRest slot.
        /// </summary>
        internal RowButtonInitialiser(
            Tuple<BehaviorSubject<Content[]>, BehaviorSubject<Content[]>, BehaviorSubject<Content[]>, BehaviorSubject<bool>,
            IObservable<Tuple<int, int, a, b>>, Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons>, Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons>,
            Tuple<FSharpFunc<IDisposable, Unit>, FSharpFunc<ToolbarButtonUtilsCrossPlatform.ProButtonParams, Unit>, bool, IObservable<c>>> arg)
        {
            this.arg = arg;
        }

        public override Unit Invoke(int index, ToolbarButtonUtilsCrossPlatform.RowButton rowButton)
        {
            // Arguments go in tuple order (Item1–Item7, then Rest.Item1–Rest.Item4), with index
            // and rowButton appended last.
            ToolbarButtonUtilsCrossPlatform.intialiseRowButton<a, b, c>(
                arg.Item1, arg.Item2, arg.Item3, arg.Item4, arg.Item5, arg.Item6, arg.Item7,
                arg.Rest.Item1, arg.Rest.Item2, arg.Rest.Item3, arg.Rest.Item4,
                index, rowButton);
            // F# represents the Unit value as null in .NET, so null is the expected result.
            return null;
        }
    }
}
