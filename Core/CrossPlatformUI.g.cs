using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.FSharp.Core;


#nullable enable
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class CrossPlatformUI
{
    public sealed partial class Container : global::System.IEquatable<global::CrossPlatformUI.Container>, global::System.Collections.IStructuralEquatable
    {
        public Container(global::System.Reactive.Subjects.BehaviorSubject<FSharpOption<string>> name, bool border, global::System.Reactive.Subjects.BehaviorSubject<FSharpOption<double>> width, global::System.Reactive.Subjects.BehaviorSubject<FSharpOption<double>> height, global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.HorizontalAlignment> horozontalAlignment, global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.VerticalAlignment> verticalAlignment, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<double, double, double, double>> margin, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<double, double, double, double>> marginPrivate, global::System.Reactive.Subjects.BehaviorSubject<FSharpOption<global::CrossPlatformUI.Color>> background, global::System.Reactive.Subjects.BehaviorSubject<double> opacity, global::System.Reactive.Subjects.BehaviorSubject<double> actualWidth, global::System.Reactive.Subjects.BehaviorSubject<double> actualHeight, global::System.Reactive.Subjects.BehaviorSubject<double> contentScaleFactor, global::System.Reactive.Subjects.BehaviorSubject<FSharpOption<global::CrossPlatformUI.Cursor>> cursor, global::System.Reactive.Subjects.BehaviorSubject<bool> visible, global::System.Reactive.Subjects.BehaviorSubject<bool> clipToBounds, global::System.Reactive.Subjects.BehaviorSubject<bool> hitTestVisible, global::System.Reactive.Subjects.BehaviorSubject<FSharpOption<global::System.Tuple<global::System.IObservable<global::System.Tuple<string, FSharpOption<string>>>, global::CrossPlatformUI.Content>>> tooltip, string tag, global::System.Reactive.Subjects.Subject<global::CrossPlatformUI.MouseArgs> mouseEnter, global::System.Reactive.Subjects.Subject<global::CrossPlatformUI.MouseArgs> mouseLeave, global::System.Reactive.Subjects.Subject<global::CrossPlatformUI.MouseArgs> mouseDown, global::System.Reactive.Subjects.Subject<global::CrossPlatformUI.MouseArgs> mouseUp, global::System.Reactive.Subjects.Subject<global::CrossPlatformUI.MouseArgs> mouseMove, global::System.Reactive.Subjects.Subject<double> mouseWheel, global::System.Reactive.Subjects.Subject<global::CrossPlatformUI.MouseArgs> stylusDown, global::System.Reactive.Subjects.Subject<global::CrossPlatformUI.MouseArgs> stylusUp, global::System.Reactive.Subjects.Subject<global::CrossPlatformUI.MouseArgs> stylusEnter, global::System.Reactive.Subjects.Subject<global::CrossPlatformUI.MouseArgs> stylusLeave, global::System.Reactive.Subjects.Subject<global::Microsoft.FSharp.Core.Unit> loaded, global::System.Reactive.Subjects.Subject<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::CrossPlatformUI.Container, global::CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<global::System.TimeSpan>, global::System.TimeSpan, global::CrossPlatformUI.AnimationEase>>> animate, global::System.Reactive.Subjects.BehaviorSubject<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, FSharpOption<object>>> getNativeContainer) 
        {
            this.nameState = name;
            this.borderState = border;
            this.widthState = width;
            this.heightState = height;
            this.horizontalAlignmentState = horozontalAlignment;
            this.verticalAlignmentState = verticalAlignment;
            this.marginState = margin;
            this.marginPrivateState = marginPrivate;
            this.backgroundState = background;
            this.opacityState = opacity;
            this.actualWidthState = actualWidth;
            this.actualHeightState = actualHeight;
            this.contentScaleFactorState = contentScaleFactor;
            this.cursorState = cursor;
            this.visibleState = visible;
            this.clipToBoundsState = clipToBounds;
            this.hitTestVisibleState = hitTestVisible;
            this.tooltipState = tooltip;
            this.tagText = tag;
            this.mouseEnterSubject = mouseEnter;
            this.mouseLeaveSubject = mouseLeave;
            this.mouseDownSubject = mouseDown;
            this.mouseUpSubject = mouseUp;
            this.mouseMoveSubject = mouseMove;
            this.mouseWheelSubject = mouseWheel;
            this.stylusDownSubject = stylusDown;
            this.stylusUpSubject = stylusUp;
            this.stylusEnterSubject = stylusEnter;
            this.stylusLeaveSubject = stylusLeave;
            this.loadedSubject = loaded;
            this.animateSubject = animate;
            this.getNativeContainerState = getNativeContainer;
        }
    
        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::CrossPlatformUI.Container, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::CrossPlatformUI.Container, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::CrossPlatformUI.Container>("%+A")).Invoke(this);
        }
    
        public  int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
              if (this == null) {
                return 0;
            } else {
              return global::CrossPlatformUI.HashContainer(comp, this, null);
            }
        }
    
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    
        public   bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
              if (this == null) {
                return obj == null;
            } else {
              var other = obj as global::CrossPlatformUI.Container;
              if (object.ReferenceEquals(other, null)) {
                return false;
              } else {
                return global::CrossPlatformUI.ContainersEqual(this, other, comp, null);
              }
            }
        }
    
        public  bool Equals(global::CrossPlatformUI.Container obj)
        {
              if (this == null) {
                return obj == null;
            } else {
              return !object.ReferenceEquals(obj, null) && ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Reactive.Subjects.BehaviorSubject<FSharpOption<string>>>(nameState, obj.nameState))) && (borderState == obj.borderState) && ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Reactive.Subjects.BehaviorSubject<FSharpOption<double>>>(widthState, obj.widthState))) && ((global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Reactive.Subjects.BehaviorSubject<FSharpOption<double>>>(heightState, obj.heightState))) && global::CrossPlatformUI.ContainersStrictlyEqual(this, obj, null);
            }
        }
    
        public sealed override bool Equals(object obj)
        {
            var other = obj as global::CrossPlatformUI.Container;
            if (object.ReferenceEquals(other, null)) {
                return false;
            } else {
                return Equals(other);
            }
        }
    }    

    [global::System.Serializable]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
    public abstract partial class Content : global::System.IEquatable<global::CrossPlatformUI.Content>, global::System.Collections.IStructuralEquatable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal Content(int _tag)
        {
            this._tag = _tag;
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
        public static global::CrossPlatformUI.Content NewImage(global::CrossPlatformUI.Container item1, global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.BitmapImage> item2)
        {
            return new global::CrossPlatformUI.Content.Image(item1, item2);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsImage
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 0;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
        public static global::CrossPlatformUI.Content NewTextBlock(global::CrossPlatformUI.Container item1, global::CrossPlatformUI.TextBlock item2)
        {
            return new global::CrossPlatformUI.Content.TextBlock(item1, item2);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsTextBlock
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 1;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2)]
        public static global::CrossPlatformUI.Content NewGrid(global::CrossPlatformUI.Container item1, global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content[]> item2)
        {
            return new global::CrossPlatformUI.Content.Grid(item1, item2);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsGrid
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 2;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 3)]
        public static global::CrossPlatformUI.Content NewCanvas(global::CrossPlatformUI.Container item1, global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content[]> item2)
        {
            return new global::CrossPlatformUI.Content.Canvas(item1, item2);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsCanvas
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 3;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 4)]
        public static global::CrossPlatformUI.Content NewStackPanel(global::CrossPlatformUI.Container item1, global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content[]> item2)
        {
            return new global::CrossPlatformUI.Content.StackPanel(item1, item2);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsStackPanel
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 4;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 5)]
        public static global::CrossPlatformUI.Content NewBorder(global::CrossPlatformUI.Container item1, global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content> item2, global::CrossPlatformUI.Border item3)
        {
            return new global::CrossPlatformUI.Content.Border(item1, item2, item3);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsBorder
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 5;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 6)]
        public static global::CrossPlatformUI.Content NewRectangle(global::CrossPlatformUI.Container item)
        {
            return new global::CrossPlatformUI.Content.Rectangle(item);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsRectangle
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 6;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 7)]
        public static global::CrossPlatformUI.Content NewEllipse(global::CrossPlatformUI.Container item)
        {
            return new global::CrossPlatformUI.Content.Ellipse(item);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsEllipse
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 7;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 8)]
        public static global::CrossPlatformUI.Content NewContentShape(global::CrossPlatformUI.Shape item)
        {
            return new global::CrossPlatformUI.Content.ContentShape(item);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsContentShape
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 8;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 9)]
        public static global::CrossPlatformUI.Content NewWindow(global::CrossPlatformUI.Container item1, global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content> item2, global::CrossPlatformUI.Window item3)
        {
            return new global::CrossPlatformUI.Content.Window(item1, item2, item3);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsWindow
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 9;
            }
        }
    
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 10)]
        public static global::CrossPlatformUI.Content NewWPFElement(object item)
        {
            return new global::CrossPlatformUI.Content.WPFElement(item);
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsWPFElement
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag == 10;
            }
        }
    
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }
    
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::CrossPlatformUI.Content, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::CrossPlatformUI.Content, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
    
        public override string ToString()
        {
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::CrossPlatformUI.Content, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::CrossPlatformUI.Content, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::CrossPlatformUI.Content>("%+A")).Invoke(this);
        }
    
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            else
            {
                switch (_tag)
                {
                    case Tags.Image:
                    {
                        var image = ((global::CrossPlatformUI.Content.Image)this);
                        var num = 0;
                        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.BitmapImage>>(comp, image.item2) + (((num << 6) + (num >> 2))));
                        num = -1640531527 + (image.item1.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    case Tags.TextBlock:
                    {
                        var textBlock = ((global::CrossPlatformUI.Content.TextBlock)this);
                        var num = 1;
                        num = -1640531527 + (textBlock.item2.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        num = -1640531527 + (textBlock.item1.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    case Tags.Grid:
                    {
                        var grid = ((global::CrossPlatformUI.Content.Grid)this);
                        var num = 2;
                        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content[]>>(comp, grid.item2) + (((num << 6) + (num >> 2))));
                        num = -1640531527 + (grid.item1.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    case Tags.Canvas:
                    {
                        var canvas = ((global::CrossPlatformUI.Content.Canvas)this);
                        var num = 3;
                        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content[]>>(comp, canvas.item2) + (((num << 6) + (num >> 2))));
                        num = -1640531527 + (canvas.item1.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    case Tags.StackPanel:
                    {
                        var stackPanel = ((global::CrossPlatformUI.Content.StackPanel)this);
                        var num = 4;
                        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content[]>>(comp, stackPanel.item2) + (((num << 6) + (num >> 2))));
                        num = -1640531527 + (stackPanel.item1.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    case Tags.Border:
                    {
                        var border = ((global::CrossPlatformUI.Content.Border)this);
                        var num = 5;
                        num = -1640531527 + (border.item3.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content>>(comp, border.item2) + (((num << 6) + (num >> 2))));
                        num = -1640531527 + (border.item1.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    case Tags.Rectangle:
                    {
                        var rectangle = ((global::CrossPlatformUI.Content.Rectangle)this);
                        var num = 6;
                        num = -1640531527 + (rectangle.item.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    case Tags.Ellipse:
                    {
                        var ellipse = ((global::CrossPlatformUI.Content.Ellipse)this);
                        var num = 7;
                        num = -1640531527 + (ellipse.item.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    case Tags.ContentShape:
                    {
                        var contentShape = ((global::CrossPlatformUI.Content.ContentShape)this);
                        var num = 8;
                        num = -1640531527 + (contentShape.item.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    case Tags.Window:
                    {
                        var window = ((global::CrossPlatformUI.Content.Window)this);
                        var num = 9;
                        num = -1640531527 + (window.item3.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Reactive.Subjects.BehaviorSubject<global::CrossPlatformUI.Content>>(comp, window.item2) + (((num << 6) + (num >> 2))));
                        num = -1640531527 + (window.item1.GetHashCode(comp) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                    default:
                    {
                        var element = ((global::CrossPlatformUI.Content.WPFElement)this);
                        var num = 10;
                        num = -1640531527 + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, element.item) + (((num << 6) + (num >> 2))));
                        return num;
                    }
                }
            }
        }
    
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
#nullable restore
