/*
 * Carries an item of any type together with an image as event data. Both properties stay settable
 * after construction.
 */
using System;
using System.Drawing;

namespace Marathon.Shared.Services.RenderServices
{
    public class DiagramEventArgs<T> : EventArgs
    {
        private T _item;
        private Image _image;

        public DiagramEventArgs(T identifier, Image image)
        {
            Item = identifier;
            Image = image;
        }

        public T Item
        {
            get { return this._item; }
            set { this._item = value; }
        }

        public Image Image
        {
            get { return this._image; }
            set { this._image = value; }
        }
    }
}
