/*
 * Builds an IxlarelSlideCustomLayout from a PowerPoint slide's custom layout. CopySlideLayout logs
 * the layout name and copies the name and master-shape flag. It then walks the layout's shapes and
 * adds each visible, non-placeholder shape that ShapeConverter renders. The progress manager is
 * checked for cancellation before each shape and advanced once per shape, hidden and placeholder
 * shapes included, so steps match the shape count.
 */
namespace RibbonUi
{
	using System;
	using NorlaRix.license;
	using NorlaRix.powerpoint;
	using PowerPoint = Microsoft.Office.Interop.PowerPoint;
	using Microsoft.Office.Core;
	using System.Collections;
	using NorlaRix.progress;
	using NorlaRix.registry;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Xml;

	/// <summary>
	/// Copies a slide's custom layout and its visible, non-placeholder shapes into a
	/// IxlarelSlideCustomLayout.
	/// </summary>
	internal sealed class SlideCopier
	{
		public IxlarelSlideCustomLayout CopySlideLayout(
			PowerPoint.Slide slide,
			PowerPoint.Presentation presentation,
			IxlarelPresentation ixlarelPresentation,
			IProgressManager progress)
		{
			PowerPoint.Shape shape = null;

			IxlarelSlideCustomLayout layout = new IxlarelSlideCustomLayout();

			// LogError writes whatever TraceLog's enabled flag is, so this name is always logged.
			TraceLog.Instance().LogError(ActivationDialog.Concatenate(ModifyRegistry.DecodeString(1322399361, 0), slide.CustomLayout.Name, 724, 720));
			this.CopyLayoutProperties(layout, slide);

			// The enumerator is held explicitly so the finally block can dispose it, even when
			// cancellation throws partway through the loop.
			IEnumerator i = slide.CustomLayout.Shapes.GetEnumerator();
			try
			{
				while (i.MoveNext())
				{
					shape = (PowerPoint.Shape)i.Current;

					if (progress.isCanceled())
					{
						// Cancellation leaves the method by this exception, so no partial layout
						// is returned.
						throw new ProgressCancelException();
					}

					if (shape.Visible == Microsoft.Office.Core.MsoTriState.msoTrue)
					{
						if (LazyStringDecoder.IsPlaceholder(shape.Type))
						{
							// Placeholders still count as a step but are never converted.
							progress.passedStep();
							continue;
						}

						ShapeConverter converter = new ShapeConverter(shape, ixlarelPresentation);
						// A failure on one shape is logged as a warning with the shape and slide
						// names, and the loop goes on. A null from Render is skipped without
						// logging.
						try
						{
							IxlarelShape ixlarelShape;
							ixlarelShape = converter.Render();
							if (ixlarelShape != null)
							{
								layout.shapes.Add(ixlarelShape);
							}
						}
						catch (Exception)
						{
							TraceLog.Instance().LogWarning(SizeSetter.ConcatStrings(LazyStringDecoder.DecodeString(2030990642, 4), shape.Name, ModifyRegistry.DecodeString(1322399466, 4), slide.Name, 428, 411));
						}
					}

					// Reached for hidden shapes and after every conversion attempt, whether it
					// succeeded or failed.
					progress.passedStep();
				}
			}

			finally
			{
				IDisposable disposeableI;
				disposeableI = i as IDisposable;
				if(disposeableI != null)
				{
					disposeableI.Dispose();
				}
			}

			return layout;
		}


		protected void CopyLayoutProperties(
			IxlarelSlideCustomLayout layout,
			PowerPoint.Slide slide)
		{
			layout.Name = slide.CustomLayout.Name;
			// Only msoTrue gives 1; every other tri-state value, mixed included, gives 0.
			layout.FollowMasterBackground = slide.CustomLayout.DisplayMasterShapes == MsoTriState.msoTrue ? 1 : 0;
		}

		internal static void CloseForm(Form form, int key1, int key2)
		{
			form.Close();
		}

		internal static void SuspendControlLayout(Control control, int key1, int key2)
		{
			control.SuspendLayout();
		}

		internal static void SetTabStop(PictureBox pictureBox, bool tabStop, int key1, int key2)
		{
			pictureBox.TabStop = tabStop;
		}

		internal static void CloseProcess(Process process, int key1, int key2)
		{
			process.Close();
		}

		internal static void SetDomainData(AppDomain domain, string name, object data, int key1, int key2)
		{
			domain.SetData(name, data);
		}

		internal static XmlNodeList GetChildNodes(XmlNode node, int key1, int key2)
		{
			return node.ChildNodes;
		}
	}
}
