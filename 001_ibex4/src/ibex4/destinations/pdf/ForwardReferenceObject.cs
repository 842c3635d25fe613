/*
 * Draws a named object at a fixed position on a page, where the real target may be attached later
 * through a placeholder. writeAsPDF uses the placeholder's name once one is set, and otherwise the
 * name given to the constructor. isEmpty reports whether a placeholder has been set yet.
 */
using System;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.xml;
using ibex4.logging;

namespace ibex4.destinations.pdf
{
    class ForwardReferenceObject :
        IWriteable_NeedsPageState,
        IContainsForwardReference
    {
        Transform _transform;
        XObjectPlaceHolder _target;
        string _name;
        int _x;
        int _y;

        ObjectWithAttributes _source;

        /// <summary>
        /// With this constructor _name stays null, so a placeholder must be set before writing.
        /// </summary>
        public ForwardReferenceObject()
        {

        }

        public ForwardReferenceObject(string name)
        {
            _name = name;
        }

        public void setX(int mps)
        {
            _x = mps;
        }

        public void setY(int mps)
        {
            _y = mps;
        }

        public void writeAsPDF(RenderingContext rc, TextState pts)
        {
            Name name = new Name(_name);
            // The placeholder's name takes priority over the constructor name. Both are drawn at
            // _x, _y through the text state.
            if (_target != null)
            {
                name = _target.getName();
            }

            pts.invokeObject(rc, name, _x, _y);
        }

        public void setAttributeSource(ObjectWithAttributes other)
        {
            _source = other;
        }
        public void setTransform(Transform transform)
        {
            _transform = transform;
        }

        public string getName()
        {
            if (_source != null)
            {    
                string name = null;

                if (name != null)
                {
                    return name;
                }
            }

            Logger.getLogger().warning("Forward reference Object has no name");
            return "";
        }


        /// <summary>
        /// True until setPlaceHolder is called with a non-null object.
        /// </summary>
        public bool isEmpty()
        {
            return _target == null;
        }


        public void setPlaceHolder(XObjectPlaceHolder obj)
        {
            _target = obj;
        }
        public XObjectPlaceHolder getPlaceHolder()
        {
            return _target;
        }

    }
}
