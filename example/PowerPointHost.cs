// The host's part shared by the typed commands and the tests: PowerPoint's window, Application and
// open deck, the add-in loaded through the VSTO runtime's lifecycle, and a PowerPoint user's actions.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using NorlaRix;
using PowerPointApplication = Microsoft.Office.Interop.PowerPoint.Application;
using Shape = Microsoft.Office.Interop.PowerPoint.Shape;

public sealed class PowerPointHost
{
    public readonly PowerPointApplication Application;
    public readonly IxlarelAddIn AddIn;
    public readonly RibbonManager Ribbon;

    /// <summary>
    /// Loads the add-in in the runtime's order (Initialize, FinishInitialization with the add-in's
    /// Startup, the ribbon, its Load), then opens a deck.
    /// </summary>
    public PowerPointHost()
    {
        Application = new PowerPointApplication(new Form { Text = "PowerPoint" }.Handle.ToInt32());
        ServiceContainer services = new ServiceContainer();
        services.AddService(typeof(PowerPointApplication), Application);
        AddIn = new IxlarelAddIn(new Factory(), services);
        IEntryPoint entry = AddIn;
        entry.Initialize();
        entry.InitializeDataBindings();
        entry.FinishInitialization();
        Ribbon = (RibbonManager)entry.CreateRibbonExtensibilityObject();
        Ribbon.OnLoad();
        Application.Presentations.Open("example.pptx");
    }

    public Presentation Deck
    {
        get { return Application.ActivePresentation; }
    }

    public void Quit()
    {
        ((IEntryPoint)AddIn).OnShutdown();
    }

    /// <summary>A ribbon control by its Name, or an item (from 1) of its items, and so on down.</summary>
    public RibbonControl Control(string name, params int[] items)
    {
        RibbonControl control = Ribbon.Controls().FirstOrDefault(c => c.Name == name);
        if (control == null)
        {
            throw new ArgumentException("no ribbon control " + name);
        }
        foreach (int item in items)
        {
            control = Items(control)[item - 1];
        }
        return control;
    }

    public static IList<RibbonControl> Items(RibbonControl control)
    {
        return control is RibbonMenu ? ((RibbonMenu)control).Items : ((RibbonSplitButton)control).Items;
    }

    public void Click(string name, params int[] items)
    {
        ((RibbonButton)Control(name, items)).PerformClick();
    }

    public RibbonComboBox Type(string name, string text)
    {
        RibbonComboBox comboBox = (RibbonComboBox)Control(name);
        comboBox.TypeText(text);
        return comboBox;
    }

    /// <summary>Adds a slide with the named layout of the named master, both made when new.</summary>
    public Slide AddSlide(string layout, string master, bool hidden = false)
    {
        Design design = Deck.Designs.Cast<Design>().FirstOrDefault(d => d.SlideMaster.Name == master) ?? Deck.Designs.Add(master);
        CustomLayout custom = design.SlideMaster.CustomLayouts.Cast<CustomLayout>().FirstOrDefault(l => l.Name == layout);
        if (custom == null)
        {
            custom = design.SlideMaster.CustomLayouts.Add(design.SlideMaster.CustomLayouts.Count + 1);
            custom.Name = layout;
        }
        Slide slide = Deck.Slides.AddSlide(Deck.Slides.Count + 1, custom);
        slide.SlideShowTransition.Hidden = hidden ? MsoTriState.msoTrue : MsoTriState.msoFalse;
        return slide;
    }

    /// <summary>Adds a shape, or a text box, to the last slide.</summary>
    public Shape AddShape(string name, float left, float top, float width, float height, bool textBox = false)
    {
        Shapes shapes = Deck.Slides[Deck.Slides.Count].Shapes;
        Shape shape = textBox ? shapes.AddTextbox(left, top, width, height) : shapes.AddShape(left, top, width, height);
        shape.Name = name;
        return shape;
    }

    /// <summary>Selects the shapes of the deck with these names; none clears the selection.</summary>
    public int Select(params string[] names)
    {
        List<Shape> selected = Deck.Slides.Cast<Slide>().SelectMany(s => s.Shapes.Cast<Shape>()).Where(s => names.Contains(s.Name)).ToList();
        Application.ActiveWindow.Select(selected);
        return selected.Count;
    }
}
