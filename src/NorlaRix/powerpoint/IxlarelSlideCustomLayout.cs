/*
 * Exposes a layout entry from IxlarelPresentation as the properties of a custom slide layout. It
 * also holds static helpers that each forward one call to a framework object: the method of a
 * stack frame, entering a monitor, XML serialization, checking for child nodes and showing a modal
 * dialog.
 */
namespace NorlaRix.powerpoint
{
	using System.Diagnostics;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;
	using System.Xml;
	using System.Xml.Serialization;

	/// <summary>
	/// Every property reads or writes a member of entry; the class keeps no other state.
	/// </summary>
	public class IxlarelSlideCustomLayout
	{
		private IxlarelPresentation.LayoutEntry entry;

		public int SlideCustomLayoutId
		{
			get
			{
				return this.entry.Id;
			}
			set
			{
				this.entry.Id = value;
			}
		}

		public int SlideMasterId
		{
			get
			{
				return this.entry.SlideMasterId;
			}
			set
			{
				this.entry.SlideMasterId = value;
			}
		}

		public string Name
		{
			get
			{
				return this.entry.Name;
			}
			set
			{
				this.entry.Name = value;
			}
		}

		public int FollowMasterBackground
		{
			get
			{
				return this.entry.FollowMasterBackground;
			}
			set
			{
				this.entry.FollowMasterBackground = value;
			}
		}

		/// <summary>
		/// Get and set pass the entry's list itself, so callers such as SlideCopier that Add to it
		/// change the layout directly.
		/// </summary>
		public System.Collections.Generic.List<IxlarelShape> shapes
		{
			get
			{
				return this.entry.Shapes;
			}
			set
			{
				this.entry.Shapes = value;
			}
		}

		public IxlarelSlideCustomLayout()
		{
			// An empty list is set first so shapes can be added without a null check; both ids
			// then start at -1 rather than 0.
			this.shapes = new System.Collections.Generic.List<IxlarelShape>();
			this.SlideCustomLayoutId = -1;
			this.SlideMasterId = -1;
		}

		internal static MethodBase GetStackMethod(StackFrame frame, int key1, int key2)
		{
			return frame.GetMethod();
		}

		/// <summary>
		/// Monitor.Enter sets lockTaken to true only once the lock is held, so the caller should
		/// release the lock only when that flag is true.
		/// </summary>
		internal static void EnterLock(object lockObject, ref bool lockTaken, int key1, int key2)
		{
			Monitor.Enter(lockObject, ref lockTaken);
		}

		internal static void SerializeTo(XmlSerializer serializer, XmlWriter writer, object value, int key1, int key2)
		{
			serializer.Serialize(writer, value);
		}

		internal static bool HasChildren(XmlNode node, int key1, int key2)
		{
			return node.HasChildNodes;
		}

		internal static DialogResult ShowModal(Form form, IWin32Window owner, int key1, int key2)
		{
			return form.ShowDialog(owner);
		}
	}
}
