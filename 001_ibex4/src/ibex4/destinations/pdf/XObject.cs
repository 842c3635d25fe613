/*
 * Base for named PDF XObjects. Each instance gets a unique resource name at construction, made
 * from getPrefixForUniqueName plus the next value of a static counter that starts at 100. The
 * object tracks whether it has been written to the file, holds an optional user-space name, and
 * collects extra objects to output alongside it. The getters for dependent, pattern, shading and
 * nested image objects return null here, for subclasses to override.
 */
using ibex4.interfaces;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;
using System;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf
{
    abstract class XObject : PDFDictionaryWithStream, IWriteOnce, ANamedPDFObject
    {
        public XObject(int number) : base(number)
        {
            // This is a virtual call made from the constructor: an override runs before the
            // subclass constructor body, so it must not depend on subclass fields.
            string _prefix = getPrefixForUniqueName();
            // Post-increment: the first XObject is numbered 100, the next 101, and so on,
            // formatted with ByteHelper.NZFormat.
            string unique_bit = Convert.ToString(counter++, ByteHelper.NZFormat);
            string s = _prefix + unique_bit;
            _public_name = new Name(s);
        }

        public virtual string getPrefixForUniqueName()
        {
            return "im";
        }

        public string getUsersName() => usersName;

        public void setUsersName(string n) => usersName = n;

        public Name getName() => _public_name;

        public string getNamedPDFObjectName() => _public_name.getValue();

        public bool getHasBeenWrittenToFile() => _written;

        public void setWrittenToFile(bool b) => _written = b;

        public virtual XObject getDependendentObject()
        {
            return null;
        }

        public virtual ExtendedList<object> getPatternPDFObjects()
        {
            return null;
        }

        public virtual ExtendedList<object> getShadingPDFObjects()
        {
            return null;
        }

        public virtual ExtendedList<object> getNestedImagePDFObject()
        {
            return null;
        }
        protected abstract bool getUsesFonts();

        public void addAdditionalObject(Object obj)
        {
            // The list is created on first use, so getAdditionalObjects returns null until
            // something has been added.
            if (_additionalObjects == null)
            {
                _additionalObjects = new ExtendedList<object>();
            }
            _additionalObjects.push_back(obj);
        }

        public ExtendedList<object> getAdditionalObjects() => _additionalObjects;

        protected ExtendedList<object> _additionalObjects;
        private bool _written;

        // A name which was defined for this in user space.  Usually null (when there is no private resources statement in any page).
        private string usersName;
        private Name _public_name;

        /// <summary>
        /// Static, so the count is shared by every XObject subclass and is never reset by this
        /// code; names therefore stay distinct across documents rendered in the same process.
        /// </summary>
        private static long counter = 100;
    }
}
