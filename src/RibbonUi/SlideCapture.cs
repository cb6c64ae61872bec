/*
 * Turns one PowerPoint slide into an IxlarelSlide. It copies the slide's index, number and camera
 * data, converts each visible shape through ShapeConverter, exports a small thumbnail image beside
 * the presentation, and then applies the slide size. A static list of camera settings is shared by
 * every instance: ApplyCameraSettings writes its entries onto the presentation's slides, and
 * ClearCameraSettings empties it. The static constructor creates that list before either method
 * can run.
 */
namespace RibbonUi
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Runtime.CompilerServices;

	internal sealed class SlideCapture
	{
		/// <summary>
		/// Shared by every instance. Entries are matched to slides by their SlideIndex when they
		/// are applied.
		/// </summary>
		public static List<NorlaRix.powerpoint.IxlarelSlide.CameraSettings> CameraSettingsList;

		/// <summary>
		/// If the user cancels, this throws ProgressCancelException and no partial slide is
		/// returned. The finally block still disposes the shape enumerator.
		/// </summary>
		public NorlaRix.powerpoint.IxlarelSlide BuildSlide(Microsoft.Office.Interop.PowerPoint.Slide slide, Microsoft.Office.Interop.PowerPoint.Presentation presentation, NorlaRix.powerpoint.IxlarelPresentation ixlarelPresentation, NorlaRix.progress.IProgressManager progressManager)
		{
			IDisposable disposable;
			Microsoft.Office.Interop.PowerPoint.Shape shape;
			NorlaRix.powerpoint.IxlarelShape ixlarelShape;
			NorlaRix.powerpoint.IxlarelSlide ixlarelSlide = new NorlaRix.powerpoint.IxlarelSlide();
			TraceLog.Instance().LogError(NorlaRix.license.ActivationDialog.Concatenate(NorlaRix.registry.ModifyRegistry.DecodeString(1322399497, 1), slide.Name, 492, 488));
			this.CopySlideProperties(ixlarelSlide, slide);
			System.Collections.IEnumerator enumerator = slide.Shapes.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					shape = (Microsoft.Office.Interop.PowerPoint.Shape) enumerator.Current;
					// Cancellation is checked before each shape, hidden ones included. One
					// progress step passes per shape in the collection.
					if (progressManager.isCanceled())
					{
						throw new NorlaRix.progress.ProgressCancelException();
					}
					if (shape.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
					{
						ShapeConverter converter = new ShapeConverter(shape, ixlarelPresentation);
						try
						{
							ixlarelShape = converter.Render();
							// A null result means the converter produced nothing for this shape,
							// so it is not added.
							if (ixlarelShape != null)
							{
								ixlarelSlide.shapes.Add(ixlarelShape);
							}
						}
						catch (Exception)
						{
							// A shape that throws is logged and skipped, so one bad shape does not
							// stop the rest of the slide from converting.
							TraceLog.Instance().LogWarning(SizeSetter.ConcatStrings(LazyStringDecoder.DecodeString(2030990646, 0), shape.Name, NorlaRix.registry.ModifyRegistry.DecodeString(1322399471, 1), slide.Name, 242, 197));
						}
					}
					progressManager.passedStep();
				}
			}
			finally
			{
				// The enumerator is disposed only if it implements IDisposable, and this runs on
				// both normal exit and cancellation.
				disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			this.ExportSlideThumbnail(ixlarelSlide, slide, presentation);
			SizeSetter.ApplySlideSize(ixlarelSlide, slide, presentation);
			return ixlarelSlide;
		}

		protected void CopySlideProperties(NorlaRix.powerpoint.IxlarelSlide target, Microsoft.Office.Interop.PowerPoint.Slide slide)
		{
			target.SlideIndex = slide.SlideIndex;
			target.SlideNumber = slide.SlideNumber;
			target.camera = CustomXmlStore.ReadCamera(slide);
		}

		private void ExportSlideThumbnail(NorlaRix.powerpoint.IxlarelSlide ixlarelSlide, Microsoft.Office.Interop.PowerPoint.Slide slide, Microsoft.Office.Interop.PowerPoint.Presentation presentation)
		{
			string facePath;
			FileInfo baseFile;
			FileInfo presentationFile;
			float ratio;
			presentationFile = new FileInfo(RibbonState.PresentationPath);
			// This path holds the presentation's directory and the slide index. Only its directory
			// part is used below, both to build facePath and to create the folder.
			string basePath = SizeSetter.ConcatStrings(RibbonHandler.GetDirectoryName(presentationFile, 397, 403), NorlaRix.progress.ProgressManager.DecryptString(41554235, 8), slide.SlideIndex.ToString(), NorlaRix.progress.ProgressManager.DecryptString(41555460, 8), 178, 133);
			baseFile = new FileInfo(basePath);
			facePath = Bootstrap.ConcatValues(new object[] { RibbonHandler.GetDirectoryName(baseFile, 261, 283), NorlaRix.progress.ProgressManager.DecryptString(41554372, 5), slide.SlideIndex, NorlaRix.registry.ModifyRegistry.DecodeString(1322399350, 4) }, 4, 53);
			TraceLog.Instance().LogError(NorlaRix.license.ActivationDialog.Concatenate(NorlaRix.registry.ModifyRegistry.DecodeString(1322399517, 3), facePath, 991, 987));
			try
			{
				// If the folder cannot be created, the failure is only logged. The export below
				// may then fail, and that failure is logged too.
				NorlaRix.progress.ProgressCancelException.EnsureDirectory(RibbonHandler.GetDirectoryName(baseFile, 870, 888), 815, 833);
			}
			catch (Exception exception)
			{
				TraceLog.Instance().LogWarning(SizeSetter.ConcatStrings(LicenseToggleRibbon.DecodeString(1381111593, 5), RibbonHandler.GetDirectoryName(baseFile, 237, 243), RibbonHandler.DecodeString(1497726728, 8), NorlaRix.Globals.GetMessage(exception, 782, 775), 693, 642));
			}
			float slideWidth = presentation.PageSetup.SlideWidth;
			float slideHeight = presentation.PageSetup.SlideHeight;
			// For a 960 by 540 slide the ratio is about 1.78, so the thumbnail is 128 pixels wide
			// and 72 pixels high after truncation.
			ratio = slideWidth / slideHeight;
			try
			{
				slide.Export(facePath, NorlaRix.registry.ModifyRegistry.DecodeString(1322399351, 2), 128, (int) (128f / ratio));
			}
			catch (Exception exception2)
			{
				TraceLog.Instance().LogWarning(NorlaRix.progress.ProgressManager.DecryptString(41554385, 8) + exception2.Message);
			}
			// This is set even when the export failed, so the file it names may not exist.
			ixlarelSlide.FaceFilePath = facePath;
		}

		public static void ClearCameraSettings()
		{
			CameraSettingsList.Clear();
		}

		public static void ApplyCameraSettings(Microsoft.Office.Interop.PowerPoint.Presentation presentation)
		{
			try
			{
				foreach (NorlaRix.powerpoint.IxlarelSlide.CameraSettings current in CameraSettingsList)
				{
					// Slides is 1-based, so entries with an index beyond the slide count are
					// skipped. Any exception stops the remaining entries and is logged.
					if (current.SlideIndex <= presentation.Slides.Count)
					{
						CustomXmlStore.WriteCamera(presentation.Slides[current.SlideIndex], current);
					}
				}
			}
			catch (Exception exception)
			{
				TraceLog.Instance().LogWarning(NorlaRix.license.ActivationDialog.Concatenate(LazyStringDecoder.DecodeString(2030990080, 6), NorlaRix.Globals.GetMessage(exception, 94, 87), 493, 489));
			}
		}

		/// <summary>
		/// Creates the shared list once, before any static member of the class is used.
		/// </summary>
		static SlideCapture()
		{
			CameraSettingsList = new List<NorlaRix.powerpoint.IxlarelSlide.CameraSettings>();
		}
	}
}
