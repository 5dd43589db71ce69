/*
 * Lets C# async code build the F# async functions used for licence activation. ToAsync and
 * RunAsync convert between FSharpAsync and Task, so each callback is written as an ordinary async
 * lambda. ActivateFirstTime updates the shared licence ref and the status subject from the
 * activation result, then saves settings. The remaining members are small helpers for argument
 * checks and reading a stream.
 */
namespace DraleRel
{
    using System;
    using System.IO;
    using System.Reactive.Subjects;
    using System.Threading.Tasks;

    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;

    using ActivationCode = System.Tuple<ushort, ushort, ushort, ushort, ushort, ushort>;

    public static partial class Intialise
    {
        /// <summary>
        /// Delay holds off calling body until the returned computation runs, so no Task starts when
        /// the wrapper is built, and each run calls body again.
        /// </summary>
        private static FSharpAsync<T> ToAsync<T>(Func<Task<T>> body)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FSharpFunc<Unit, FSharpAsync<T>>.FromConverter(_ => FSharpAsync.AwaitTask(body())));
        }

        /// <summary>
        /// Passing null for both options uses the default task creation options and no cancellation
        /// token.
        /// </summary>
        private static Task<T> RunAsync<T>(FSharpAsync<T> computation)
        {
            return FSharpAsync.StartAsTask(computation, null, null);
        }

        /// <summary>
        /// Builds a function that, for each activation code, calls the activator, records the
        /// outcome in currentLicence and licencingStatus, and then saves settings.
        /// </summary>
        internal static FSharpFunc<ActivationCode, FSharpAsync<ViewModel.ActivationResult>> ActivateFirstTime(
            BehaviorSubject<ViewModel.LicencingStatus> licencingStatus,
            FSharpRef<FSharpOption<Settings.LicenceSettings>> currentLicence,
            Licensing.Activator activator,
            FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings)
        {
            return FSharpFunc<ActivationCode, FSharpAsync<ViewModel.ActivationResult>>.FromConverter(
                activationCode => ToAsync(async () =>
                {
                    var result = await RunAsync(activator.activate.Invoke(activationCode));

                    switch (result)
                    {
                        case ViewModel.ActivationResult.Failure failure:

                            var fail = failure.Item;
                            // Only an invalid code or a network error clears the licence and
                            // publishes NotLicenced; any other failure is just traced, leaving the
                            // current licence and status as they were.
                            if (fail.IsInvalidCode || fail.IsNetworkError)
                            {
                                currentLicence.Value = null;
                                licencingStatus.OnNext(ViewModel.LicencingStatus.NotLicenced);
                            }
                            else
                            {
                                Core.trace("activation fail: " + fail.ToString());
                            }

                            break;

                        default:
                            // Every result that is not a Failure is treated as a Success, and the
                            // cast throws if it is neither.
                            var licenceInfo = ((ViewModel.ActivationResult.Success)result).Item;

                            var signature = licenceInfo.signature;

                            currentLicence.Value = FSharpOption<Settings.LicenceSettings>.Some(
                                    new Settings.LicenceSettings(activationCode, licenceInfo, FSharpOption<string>.Some(signature)));

                            licencingStatus.OnNext(ViewModel.LicencingStatus.NewLicenced(licenceInfo));
                            break;
                    }

                    // Saving runs for failures as well as successes, and only after the licence
                    // ref has been updated.
                    await RunAsync(saveSettings.Invoke(null));
                    return result;
                }));
        }

        /// <summary>
        /// Wraps activate so it is run through the same Task bridge and returns its result
        /// unchanged.
        /// </summary>
        internal static FSharpFunc<ActivationCode, FSharpAsync<ViewModel.ActivationResult>> Activate(
            FSharpFunc<ActivationCode, FSharpAsync<ViewModel.ActivationResult>> activate)
        {
            return FSharpFunc<ActivationCode, FSharpAsync<ViewModel.ActivationResult>>.FromConverter(
                activationCode => ToAsync(async () =>
                {
                    var result = await RunAsync(activate.Invoke(activationCode));
                    return result;
                }));
        }

        internal static bool IsFlagA(string s)
        {
            return String.Equals(s, "-a");
        }

        internal static bool AlwaysTrue(Unit unit)
        {
            return true;
        }

        /// <summary>
        /// The reader is disposed only after the read has completed, so the stream stays open for
        /// the whole read.
        /// </summary>
        internal static FSharpAsync<string> ReadAndDispose(StreamReader streamReader, FSharpAsync<string> read)
        {
            return ToAsync(async () =>
            {
                var content = await RunAsync(read);
                streamReader.Dispose();
                return content;
            });
        }
    }
}
