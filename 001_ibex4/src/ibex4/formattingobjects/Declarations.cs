/*
 * Holds the document's color profiles in a map keyed by profile name.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects
{

internal class Declarations : FormattingObject
{
    ExtendedMap<object, object> _colorProfiles=new ExtendedMap<object, object>();

    public Declarations(RenderingContext rc) : base(rc)
    {
    }

    public void addColorProfile(string name, FOColorProfile profile){
        // A null or empty name or a null profile is ignored. A duplicate name replaces the earlier
        // profile.
        if (name == null || name.Length == 0 || profile == null){
            return;
        }
        _colorProfiles[(string)name] = profile;
    }
}

}
