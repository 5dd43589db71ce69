using System;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;

/// <summary>
/// The colour picker as the toolbar sees it: the parameters it is built from and the controller
/// it hands back. The picker itself is built by the platform side (Win ColorPickerControl).
/// </summary>
public static class ColorPickerControlCommon
{
  /// <summary>
  /// Margins of the picker beside the toolbar: leftMargin when it opens on the right, rightMargin
  /// when it opens on the left, and topMargin in both cases.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class ColorPickerLayoutParams
  {
    public double leftMargin { get; }

    public double rightMargin { get; }

    public double topMargin { get; }

    public ColorPickerLayoutParams(double leftMargin, double rightMargin, double topMargin)
    {
      this.leftMargin = leftMargin;
      this.rightMargin = rightMargin;
      this.topMargin = topMargin;
    }
  }

  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class CreateColorPickerParams
  {
    public BehaviorSubject<ColorPickerLayoutParams> paramsObv { get; }

    public IObservable<bool> showOnRightObv { get; }

    public BehaviorSubject<bool> isPro { get; }

    public CreateColorPickerParams(BehaviorSubject<ColorPickerLayoutParams> paramsObv, IObservable<bool> showOnRightObv, BehaviorSubject<bool> isPro)
    {
      this.paramsObv = paramsObv;
      this.showOnRightObv = showOnRightObv;
      this.isPro = isPro;
    }
  }

  [CompilationMapping(SourceConstructFlags.RecordType)]
  [Serializable]
  public sealed class ColourPickerController
  {
    public CrossPlatformUI.Content content { get; }

    public FSharpFunc<Unit, Unit> show { get; }

    public FSharpFunc<Unit, Unit> hide { get; }

    public FSharpFunc<Unit, bool> isShowing { get; }

    public ColourPickerController(CrossPlatformUI.Content content, FSharpFunc<Unit, Unit> show, FSharpFunc<Unit, Unit> hide, FSharpFunc<Unit, bool> isShowing)
    {
      this.content = content;
      this.show = show;
      this.hide = hide;
      this.isShowing = isShowing;
    }
  }
}
