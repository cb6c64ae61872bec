/*
 * Holds a slide master's id, name and shape list, all read from and written to the single
 * ProgressManager.ShapeEntry field instead of separate fields. The constructor starts the master
 * with an empty shape list and an id of -1.
 */
namespace NorlaRix.powerpoint
{
    using NorlaRix.progress;
    using System;
    using System.Collections.Generic;

    public class IxlarelSlideMaster
    {
        private ProgressManager.ShapeEntry entry;

        public IxlarelSlideMaster()
        {
            this.shapes = new List<IxlarelShape>();
            // Starts at -1; the importer in this document sets only Name and the shape list, never
            // this id.
            this.SlideMasterId = -1;
        }

        public int SlideMasterId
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

        public List<IxlarelShape> shapes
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

        /// <summary>
        /// Sets only the dialog's title; key1 and key2 are not read.
        /// </summary>
        internal static void SetDialogTitle(System.Windows.Forms.FileDialog dialog, string title, int key1, int key2)
        {
            dialog.Title = title;
        }
    }
}
