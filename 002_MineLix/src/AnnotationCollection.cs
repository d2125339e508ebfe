using System.Collections.ObjectModel;

namespace MineLix
{
    /// <summary>
    /// The annotations of a PictureBoxEx, in the order added. Adding, removing, and every Changed of
    /// an annotation in it, repaints the control.
    /// </summary>
    public class AnnotationCollection : Collection<Annotation>
    {
        private PictureBoxEx _owner;

        internal AnnotationCollection(PictureBoxEx owner)
        {
            this._owner = owner;
        }

        /// <summary>
        /// Adds the annotation last; one with the same Guid already here is replaced. With
        /// adjustLocation, Location is a point of the visible area and is moved into picture
        /// coordinates by the scroll offset.
        /// </summary>
        public void Add(Annotation annotation, bool adjustLocation)
        {
            for (int i = this.Count - 1; i >= 0; i--)
            {
                if (this[i].Guid == annotation.Guid)
                {
                    this.RemoveAt(i);
                }
            }
            if (adjustLocation)
            {
                annotation.Location = this._owner.ToPicture(annotation.Location);
            }
            this.Add(annotation);
        }

        protected override void InsertItem(int index, Annotation item)
        {
            base.InsertItem(index, item);
            item.Changed += this._owner.OnAnnotationChanged;
            this._owner.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Changed -= this._owner.OnAnnotationChanged;
            base.RemoveItem(index);
            this._owner.Invalidate();
        }

        protected override void ClearItems()
        {
            foreach (Annotation a in this)
            {
                a.Changed -= this._owner.OnAnnotationChanged;
            }
            base.ClearItems();
            this._owner.Invalidate();
        }
    }
}
