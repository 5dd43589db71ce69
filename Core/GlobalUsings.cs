global using Unit = Microsoft.FSharp.Core.Unit;
