// Stands in for the licence SDK (Licensing.Activator), which cannot be had here. This stand-in
// grants nothing: every activation is refused as an invalid code, and every deactivation fails.
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Licensing
{
    public class Activator
    {
        public Activator()
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            this.activate = FuncConvert.FromFunc<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>, FSharpAsync<ViewModel.ActivationResult>>(code =>
                builder.Return(ViewModel.ActivationResult.NewFailure(ViewModel.ActivationFailure.InvalidCode)));
            this.AsyncDeactivateProductMachine = FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<Unit, ViewModel.DeactivationFailure>>>(unitVar =>
                builder.Return(FSharpResult<Unit, ViewModel.DeactivationFailure>.NewError(ViewModel.DeactivationFailure.DeactivationError)));
        }

        /// <summary>Activates this machine with an activation code.</summary>
        public FSharpFunc<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>, FSharpAsync<ViewModel.ActivationResult>> activate { get; }

        /// <summary>Gives this machine's activation back.</summary>
        public FSharpFunc<Unit, FSharpAsync<FSharpResult<Unit, ViewModel.DeactivationFailure>>> AsyncDeactivateProductMachine { get; }
    }
}
