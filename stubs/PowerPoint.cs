// Stand-in for PowerPoint, the host program, and its object model (Microsoft.Office.Interop.PowerPoint
// and Microsoft.Office.Core): plain classes that hold a deck in memory, with only the members the
// add-in and the host part call. Rendering is not rebuilt: Slide.Export writes a blank PNG.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using Microsoft.Office.Core;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoTrue = -1, msoFalse = 0, msoCTrue = 1, msoTriStateMixed = -2, msoTriStateToggle = -3 }

    public enum MsoShapeType { msoAutoShape = 1, msoPicture = 13, msoPlaceholder = 14, msoTextBox = 17 }

    public enum MsoLineStyle { msoLineStyleMixed = -2, msoLineSingle = 1 }

    /// <summary>What an add-in hands the host for its ribbon.</summary>
    public interface IRibbonExtensibility
    {
    }

    public class CustomXMLNode
    {
        private readonly XmlElement element;

        internal CustomXMLNode(XmlElement element)
        {
            this.element = element;
        }

        public string BaseName { get { return element.LocalName; } }

        public string Text { get { return element.InnerText; } }
    }

    public class CustomXMLPart
    {
        private XmlDocument document;

        public string Id { get; } = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";

        public bool LoadXML(string XML)
        {
            XmlDocument parsed = new XmlDocument();
            parsed.XmlResolver = null;
            parsed.LoadXml(XML);
            document = parsed;
            return true;
        }

        public CustomXMLNode DocumentElement
        {
            get { return document == null ? null : new CustomXMLNode(document.DocumentElement); }
        }

        public string XML { get { return document == null ? "" : document.OuterXml; } }
    }

    public class ColorFormat
    {
        public int RGB { get; set; }
    }

    public class LineFormat
    {
        public MsoLineStyle Style { get; set; } = MsoLineStyle.msoLineSingle;
        public ColorFormat ForeColor { get; } = new ColorFormat();
    }

    public class ShadowFormat
    {
        public MsoTriState Visible { get; set; } = MsoTriState.msoFalse;
        public float Size { get; set; }
    }

    public class Font2
    {
        public ShadowFormat Shadow { get; } = new ShadowFormat();
        public LineFormat Line { get; } = new LineFormat();
    }

    public class TextRange2
    {
        public string Text { get; set; } = "";
        public Font2 Font { get; } = new Font2();
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSelectionType { ppSelectionNone = 0, ppSelectionSlides = 1, ppSelectionShapes = 2, ppSelectionText = 3 }

    public delegate void EApplication_WindowSelectionChangeEventHandler(Selection Sel);
    public delegate void EApplication_AfterPresentationOpenEventHandler(Presentation Pres);
    public delegate void EApplication_AfterNewPresentationEventHandler(Presentation Pres);

    public class Application
    {
        public Application(int hwnd)
        {
            HWND = hwnd;
            Presentations = new Presentations(this);
            ActiveWindow = new DocumentWindow(this);
        }

        public int HWND { get; }
        public Presentations Presentations { get; }
        public DocumentWindow ActiveWindow { get; }
        public Presentation ActivePresentation { get; internal set; }

        public event EApplication_WindowSelectionChangeEventHandler WindowSelectionChange;
        public event EApplication_AfterPresentationOpenEventHandler AfterPresentationOpen;
        public event EApplication_AfterNewPresentationEventHandler AfterNewPresentation;

        internal void RaiseWindowSelectionChange(Selection selection)
        {
            WindowSelectionChange?.Invoke(selection);
        }

        internal void RaiseAfterPresentationOpen(Presentation presentation)
        {
            AfterPresentationOpen?.Invoke(presentation);
        }

        internal void RaiseAfterNewPresentation(Presentation presentation)
        {
            AfterNewPresentation?.Invoke(presentation);
        }
    }

    public class Presentations
    {
        private readonly Application application;

        internal Presentations(Application application)
        {
            this.application = application;
        }

        /// <summary>A new, empty deck becomes the active one.</summary>
        public Presentation Add()
        {
            // Every new deck is named Presentation1 here, whereas PowerPoint numbers new decks in
            // turn.
            Presentation presentation = Activate(new Presentation(application, "Presentation1"));
            application.RaiseAfterNewPresentation(presentation);
            return presentation;
        }

        /// <summary>No file format is read: the deck named by the file starts empty.</summary>
        public Presentation Open(string FileName)
        {
            // No check is made that the file exists, whereas PowerPoint raises an error when
            // opening a missing file.
            Presentation presentation = Activate(new Presentation(application, FileName));
            application.RaiseAfterPresentationOpen(presentation);
            return presentation;
        }

        private Presentation Activate(Presentation presentation)
        {
            application.ActivePresentation = presentation;
            application.ActiveWindow.Select(new Shape[0]);
            return presentation;
        }
    }

    public class DocumentWindow
    {
        private readonly Application application;

        internal DocumentWindow(Application application)
        {
            this.application = application;
            Selection = new Selection(new Shape[0]);
        }

        public Selection Selection { get; private set; }

        /// <summary>Selects the shapes (none clears the selection) and raises WindowSelectionChange.</summary>
        public void Select(IList<Shape> shapes)
        {
            Selection = new Selection(shapes);
            application.RaiseWindowSelectionChange(Selection);
        }
    }

    public class Selection
    {
        internal Selection(IList<Shape> shapes)
        {
            ShapeRange = new ShapeRange(shapes);
            Type = shapes.Count == 0 ? PpSelectionType.ppSelectionNone : PpSelectionType.ppSelectionShapes;
        }

        public PpSelectionType Type { get; }
        public ShapeRange ShapeRange { get; }
    }

    public class PageSetup
    {
        public float SlideWidth { get; set; } = 960f;
        public float SlideHeight { get; set; } = 540f;
    }

    public class Presentation
    {
        private int lastSlideId = 255;

        internal Presentation(Application application, string fullName)
        {
            Application = application;
            FullName = fullName;
            Slides = new Slides(this);
            Designs = new Designs();
        }

        public Application Application { get; }
        public string FullName { get; }
        public string Name { get { return System.IO.Path.GetFileName(FullName); } }
        public Slides Slides { get; }
        public Designs Designs { get; }
        public PageSetup PageSetup { get; } = new PageSetup();
        public CustomerData CustomerData { get; } = new CustomerData();

        internal int NextSlideId()
        {
            return ++lastSlideId;
        }
    }

    public class Designs : IEnumerable
    {
        private readonly List<Design> designs = new List<Design>();

        /// <summary>A design comes with a slide master of the same name.</summary>
        public Design Add(string designName)
        {
            Design design = new Design(designName);
            designs.Add(design);
            return design;
        }

        public IEnumerator GetEnumerator()
        {
            return designs.GetEnumerator();
        }
    }

    public class Design
    {
        internal Design(string name)
        {
            Name = name;
            SlideMaster = new Master(this, name);
        }

        public string Name { get; set; }
        public Master SlideMaster { get; }
    }

    public class Master
    {
        internal Master(Design design, string name)
        {
            Name = name;
            Shapes = new Shapes(this);
            CustomLayouts = new CustomLayouts(design);
        }

        public string Name { get; set; }
        public Shapes Shapes { get; }
        public CustomLayouts CustomLayouts { get; }
    }

    public class CustomLayouts : IEnumerable
    {
        private readonly Design design;
        private readonly List<CustomLayout> layouts = new List<CustomLayout>();

        internal CustomLayouts(Design design)
        {
            this.design = design;
        }

        public int Count { get { return layouts.Count; } }

        public CustomLayout Add(int Index)
        {
            CustomLayout layout = new CustomLayout(design);
            layouts.Insert(Index - 1, layout);
            return layout;
        }

        public IEnumerator GetEnumerator()
        {
            return layouts.GetEnumerator();
        }
    }

    public class CustomLayout
    {
        internal CustomLayout(Design design)
        {
            Design = design;
            Shapes = new Shapes(this);
        }

        public string Name { get; set; } = "";
        public Design Design { get; }
        public Shapes Shapes { get; }
        public MsoTriState DisplayMasterShapes { get; set; } = MsoTriState.msoTrue;
    }

    public class SlideShowTransition
    {
        public MsoTriState Hidden { get; set; } = MsoTriState.msoFalse;
    }

    public class Slides : IEnumerable
    {
        private readonly Presentation presentation;
        internal readonly List<Slide> items = new List<Slide>();

        internal Slides(Presentation presentation)
        {
            this.presentation = presentation;
        }

        public int Count { get { return items.Count; } }

        /// <summary>
        /// Only a 1-based number is accepted here; PowerPoint's Slides.Item also takes a slide
        /// name.
        /// </summary>
        public Slide this[int index] { get { return items[index - 1]; } }

        public Slide AddSlide(int Index, CustomLayout pCustomLayout)
        {
            Slide slide = new Slide(presentation, presentation.NextSlideId(), pCustomLayout);
            items.Insert(Index - 1, slide);
            return slide;
        }

        /// <summary>Missing.Value gives every slide, an int one slide, an int array those slides.</summary>
        public SlideRange Range(object Index)
        {
            if (Index is System.Reflection.Missing)
            {
                return new SlideRange(items);
            }
            if (Index is int[] indexes)
            {
                return new SlideRange(Array.ConvertAll(indexes, i => this[i]));
            }
            return new SlideRange(new[] { this[(int)Index] });
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class SlideRange : IEnumerable
    {
        private readonly List<Slide> slides;

        internal SlideRange(IEnumerable<Slide> slides)
        {
            this.slides = new List<Slide>(slides);
        }

        public int Count { get { return slides.Count; } }

        public Slide this[int index] { get { return slides[index - 1]; } }

        public IEnumerator GetEnumerator()
        {
            return slides.GetEnumerator();
        }
    }

    public class Slide
    {
        private readonly Presentation presentation;

        internal Slide(Presentation presentation, int slideId, CustomLayout layout)
        {
            this.presentation = presentation;
            SlideID = slideId;
            CustomLayout = layout;
            Shapes = new Shapes(this);
        }

        public int SlideID { get; }
        public string Name { get { return "Slide" + SlideID; } }
        public int SlideIndex { get { return presentation.Slides.items.IndexOf(this) + 1; } }
        public int SlideNumber { get { return SlideIndex; } }
        public Shapes Shapes { get; }
        public CustomLayout CustomLayout { get; }
        public Design Design { get { return CustomLayout.Design; } }
        public SlideShowTransition SlideShowTransition { get; } = new SlideShowTransition();
        public CustomerData CustomerData { get; } = new CustomerData();

        public void Delete()
        {
            presentation.Slides.items.Remove(this);
        }

        /// <summary>Writes a blank picture of the asked size: the slide is not rendered.</summary>
        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            // FilterName is ignored and a PNG is always written, whereas PowerPoint writes the
            // format the filter names. A width or height of 0 makes the Bitmap constructor throw.
            using (Bitmap bitmap = new Bitmap(ScaleWidth, ScaleHeight))
            {
                bitmap.Save(FileName, ImageFormat.Png);
            }
        }
    }

    public class Shapes : IEnumerable
    {
        private readonly object parent;
        internal readonly List<Shape> items = new List<Shape>();
        private int lastId;

        internal Shapes(object parent)
        {
            this.parent = parent;
        }

        public int Count { get { return items.Count; } }

        public Shape this[int index] { get { return items[index - 1]; } }

        /// <summary>
        /// This stub takes no shape-type argument and always makes an autoshape, whereas
        /// PowerPoint's AddShape takes the autoshape type as its first parameter.
        /// </summary>
        public Shape AddShape(float Left, float Top, float Width, float Height)
        {
            return Add(MsoShapeType.msoAutoShape, Left, Top, Width, Height);
        }

        /// <summary>
        /// The orientation parameter that PowerPoint's AddTextbox takes first is missing here.
        /// </summary>
        public Shape AddTextbox(float Left, float Top, float Width, float Height)
        {
            return Add(MsoShapeType.msoTextBox, Left, Top, Width, Height);
        }

        internal Shape Add(MsoShapeType type, float left, float top, float width, float height)
        {
            Shape shape = new Shape(this, parent, ++lastId, type);
            shape.Name = (type == MsoShapeType.msoTextBox ? "TextBox " : "Rectangle ") + shape.Id;
            shape.Left = left;
            shape.Top = top;
            shape.Width = width;
            shape.Height = height;
            items.Add(shape);
            return shape;
        }

        public IEnumerator GetEnumerator()
        {
            // A copy, so that shapes added or deleted while the caller walks the list do not break it.
            return new List<Shape>(items).GetEnumerator();
        }
    }

    public class ShapeRange : IEnumerable
    {
        private readonly List<Shape> shapes;

        internal ShapeRange(IEnumerable<Shape> shapes)
        {
            this.shapes = new List<Shape>(shapes);
        }

        public Shape this[int index] { get { return shapes[index - 1]; } }

        public IEnumerator GetEnumerator()
        {
            return shapes.GetEnumerator();
        }
    }

    public class GlowFormat
    {
        public float Radius { get; set; }
        public float Transparency { get; set; }
    }

    public class TextFrame2
    {
        public TextRange2 TextRange { get; } = new TextRange2();
    }

    public class Shape
    {
        private readonly Shapes owner;

        internal Shape(Shapes owner, object parent, int id, MsoShapeType type)
        {
            this.owner = owner;
            Parent = parent;
            Id = id;
            Type = type;
        }

        public object Parent { get; }
        public int Id { get; }
        public MsoShapeType Type { get; }
        public string Name { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public float Rotation { get; set; }
        public MsoTriState Visible { get; set; } = MsoTriState.msoTrue;
        public int ZOrderPosition { get { return owner.items.IndexOf(this) + 1; } }
        public ShadowFormat Shadow { get; } = new ShadowFormat();
        public GlowFormat Glow { get; } = new GlowFormat();
        public LineFormat Line { get; } = new LineFormat();
        public TextFrame2 TextFrame2 { get; } = new TextFrame2();
        public CustomerData CustomerData { get; } = new CustomerData();

        public void IncrementRotation(float Increment)
        {
            Rotation = ((Rotation + Increment) % 360f + 360f) % 360f;
        }

        /// <summary>The copy goes on top of the same parent, 10 points off, with the same tags.</summary>
        public ShapeRange Duplicate()
        {
            // Only rotation, visibility, text and tags are carried over, so the copy gets default
            // shadow, glow, line and font settings; PowerPoint duplicates all of the shape's
            // formatting.
            Shape copy = owner.Add(Type, Left + 10f, Top + 10f, Width, Height);
            copy.Rotation = Rotation;
            copy.Visible = Visible;
            copy.TextFrame2.TextRange.Text = TextFrame2.TextRange.Text;
            foreach (CustomXMLPart part in CustomerData)
            {
                copy.CustomerData.Add().LoadXML(part.XML);
            }
            return new ShapeRange(new[] { copy });
        }

        public void Delete()
        {
            owner.items.Remove(this);
        }
    }

    public class CustomerData : IEnumerable
    {
        private readonly List<CustomXMLPart> parts = new List<CustomXMLPart>();

        public int Count { get { return parts.Count; } }

        public CustomXMLPart Add()
        {
            CustomXMLPart part = new CustomXMLPart();
            parts.Add(part);
            return part;
        }

        public void Delete(string Id)
        {
            parts.RemoveAll(part => part.Id == Id);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<CustomXMLPart>(parts).GetEnumerator();
        }
    }
}
