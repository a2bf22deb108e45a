// Stand-in for the third-party UI element library (Renvaren.UIElements): its enumerations, with the
// values that the project's code names.
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ElriLix.Geneva.Toutatis")]

namespace Renvaren.UIElements
{
    /// <summary>Horizontal placement of an element in its parent (or cell).</summary>
    public enum HAlignment { Left, Center, Right, Stretch }

    /// <summary>Vertical placement of an element in its parent (or cell); Middle and Center are the same.</summary>
    public enum VAlignment { Top, Middle, Center, Bottom, Stretch }

    /// <summary>How a grid row or column size is given.</summary>
    public enum GridLineValueType { Auto, Pixels, Units, Percents, Proportional }

    /// <summary>How an image element sizes its image.</summary>
    public enum ImageSizeMode { Normal, Stretch, Zoom, ZoomIfLarger, Center }

    /// <summary>Where the image of a label stands against its text.</summary>
    public enum TextImageRelation { Overlay, ImageBeforeText, TextBeforeImage, ImageAboveText, TextAboveImage }

    /// <summary>Directions an element can be scrolled in.</summary>
    [Flags]
    public enum ScrollDirection { None = 0, Horizontal = 1, Vertical = 2, Both = 3 }

    /// <summary>How scroll bars are shown.</summary>
    public enum ScrollBarsMode { Off, On, Auto, Overlay, Standard }

    /// <summary>How a background image is laid out.</summary>
    public enum ImageLayout { None, Tile, Center, Stretch, Zoom }

    /// <summary>The adornment drawn by a spin button.</summary>
    public enum AdornmentType { None, LeftArrow, RightArrow, UpArrow, DownArrow, Plus, Minus }

    /// <summary>The rounded corners of an element.</summary>
    [Flags]
    public enum RoundedCornerStyles { None = 0, TopLeft = 1, TopRight = 2, BottomLeft = 4, BottomRight = 8, All = 15 }

    /// <summary>How an animated label shows its text (WritingText: one more character at each tick).</summary>
    public enum AnimationType { None, WritingText, Marquee }

    /// <summary>Which elements GetElementAtPoint passes over.</summary>
    public enum GetElementAtPointSkip { None = 0, Invisible = 1, Inactive = 2, Transparent = 3 }

    /// <summary>Which sizes of an element its parent's layout may change.</summary>
    [Flags]
    public enum LayoutBehaviorRules { None = 0, HorizontalResizable = 1, VerticalResizable = 2 }

    /// <summary>State bits of an element.</summary>
    [Flags]
    public enum ElementInternalFlags : uint
    {
        None = 0,
        Hidden = 0x1,
        Disabled = 0x2,
        NotFocusable = 0x4,
        Scaled = 0x8,
        SelectOnLeftClick = 0x10,
        Selectable = 0x20,
        SkipParentPaint = 0x40,
        OverrideInvalidate = 0x80,
        SuppressInvalidate = 0x100,
        ValidAutosize = 0x200,
        PassToParent = 0x400,
        NotifyParentInvalidation = 0x800,
        LayoutPending = 0x1000,
        AutoSize = 0x2000,
        NotHitTestVisible = 0x8000,
        ClipCorners = 0x01000000,
        BackStyle = 0x40000000,
    }

    /// <summary>The brush property that changed.</summary>
    [Flags]
    public enum BrushProperty { None = 0, Color = 1, BorderColor = 2, BorderThickness = 4, Pattern = 8, BackStyle = 16, Gradient = 32 }
}

namespace Renvaren.Drawing
{
    /// <summary>Where a string or image is placed in a rectangle: horizontal bits (center 0, right 1, left 2)
    /// combined with vertical bits (middle 0, bottom 4, top 8).</summary>
    public enum Alignment
    {
        MiddleCenter = 0, MiddleRight = 1, MiddleLeft = 2, BottomCenter = 4, BottomRight = 5, BottomLeft = 6,
        TopCenter = 8, TopRight = 9, TopLeft = 10,
        Center = 0, Right = 1, Left = 2, Bottom = 4, Top = 8
    }

    /// <summary>Direction of a gradient fill.</summary>
    public enum FillDirection { Horizontal, Vertical, LeftToRight = Horizontal, TopToBottom = Vertical, ToBottom = Vertical, ToRight = Horizontal }

    /// <summary>Options of GraphicsEx.DrawAlignedString.</summary>
    [Flags]
    public enum DrawStringOptions { Default = 0, FormatNoWrap = 1, NonCarret = 2, EndEllipsis = 4 }
}
