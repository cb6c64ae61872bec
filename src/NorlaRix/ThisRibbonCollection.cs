using System;

namespace NorlaRix
{
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Runtime.InteropServices;
  using Microsoft.Office.Tools.Ribbon;
  using NorlaRix.powerpoint;

  [GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "10.0.0.0")]
  internal sealed class ThisRibbonCollection : RibbonCollectionBase
  {
    [StructLayout(LayoutKind.Auto)]
    internal struct PresentationData
    {
      internal int Id;
      internal int Flags;
      internal string Title;
      internal int Revision;
      internal string FilePath;
      internal string Author;
      internal float Scale;
      internal float Duration;
      internal int Count;
      internal List<IxlarelSlide> Slides;
      internal List<IxlarelSlideCustomLayout> CustomLayouts;
      internal List<IxlarelSlideMaster> Masters;
    }
  }
}
