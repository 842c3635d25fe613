/*
 * Builds a fixed registry of property ids, in which a numeric id from 1 to 344 indexes parallel
 * arrays of names, boolean flags, mapping ids and reflected constructors, and nameToId gives the
 * reverse lookup from a name string to that id. The constructor fills every table in one pass, so
 * an instance is fully described as soon as it exists. A derived class supplies
 * makeSingleSharedInstance. A caller must then invoke populateSharedProperties, which asks that
 * override for one instance per listed id and marks each non-null result read-only in
 * _sharedProperties. An id that is never listed keeps the default entries: null name, false flags,
 * zero mapping and null constructor.
 */
using System;
using System.Reflection;


using ibex4.collections;
using ibex4.renderer;

namespace ibex4.properties {
  
  /// <summary>
  /// Abstract, so only a derived class can be created. Every table is an instance field rather than
  /// a static one, so each factory object carries its own copy of every array and of nameToId, and
  /// the full registration runs again for each instance made. Every array has length 345 so that
  /// the highest registered id, 344, is a valid index. Adding an id of 345 or above means growing
  /// each array initializer below, because they are sized separately and an index past the end
  /// throws IndexOutOfRangeException.
  /// </summary>
  internal abstract class BasePropertyFactory {
    
    /// <summary>
    /// Called from populateSharedProperties once per listed id, with the same int id that indexes
    /// the tables here. The override decides what to build and may return null.
    /// populateSharedProperties stores the result as it is and skips the read-only call for null,
    /// so a null return leaves that slot empty instead of failing. This is an abstract call, so
    /// invoking it from the base constructor would run the override before the derived constructor
    /// body had executed; filling the shared table is therefore a separate method that runs only
    /// when called after construction.
    /// </summary>
    public abstract Property makeSingleSharedInstance(int id);
    
    /// <summary>
    /// True only for ids 32 to 43 and 56 to 59. Exactly those ids also get nonzero lrtb and rltb
    /// entries, so a reader can test this flag before it reads the two mapping arrays. For every
    /// other id both mappings stay at their default of 0. The flag is set explicitly and is not
    /// derived from the name. Ids such as 87, 88 and 340 to 343 use before, after, start or end in
    /// their names but are not relative here.
    /// </summary>
    public bool[] relative = new bool[345];
    /// <summary>
    /// Reverse of names: each string set here is paired with names[id] holding the same string, so
    /// for every registered id nameToId[names[id]] equals id. Values are short, which holds every
    /// id up to 344. Strings for ids in the unassigned ranges are never added. How the map answers
    /// a lookup for a key it lacks depends on ExtendedMap, which this class does not define, so
    /// callers should not rely on a particular result for unknown names from this code alone.
    /// </summary>
    public ExtendedMap<string, short> nameToId = new ExtendedMap<string, short>();
    /// <summary>
    /// Independent of allowsInherit. Ids 76, 123, 148, 154, 155, 193, 195, 215, 262, 274 and 337
    /// have this flag without allowsInherit, and many ids, such as 1 to 7, have allowsInherit
    /// without this flag. Code that reads the tables must therefore check the two arrays separately
    /// and must not treat one as implying the other. Example: writing-mode 215 gives inherited true
    /// and allowsInherit false.
    /// </summary>
    public bool[] inherited = new bool[345];
    /// <summary>
    /// True for only three ids: 154 and 155, which are also inherited, and 217, which is not.
    /// Because 217 has this flag without inherited, the flag stands on its own in the tables and is
    /// not a refinement that applies only to inherited entries.
    /// </summary>
    public bool[] appendEvenIfNotInherited = new bool[345];
    /// <summary>
    /// Set on most layout ids, including the positional, background, border, padding, margin and
    /// page groups. No statement here derives it from inherited or sets it from it; each id sets it
    /// explicitly or leaves it false, as the inherited array notes for the ids where the two
    /// differ.
    /// </summary>
    public bool[] allowsInherit = new bool[345];
    /// <summary>
    /// populateSharedProperties does not read this array. It requests an instance for every id it
    /// lists, whether this flag is true or false. For example, id 2 is not flagged here, yet
    /// populateSharedProperties still calls makeSingleSharedInstance(2). Any use of this flag lies
    /// outside that method, for instance inside an override or in other readers of the tables.
    /// </summary>
    public bool[] shared = new bool[345];
    /// <summary>
    /// Another independent flag. Ids such as font-size 66, line-height 106 and color 126 are cached
    /// but not shared. Ids such as 65, 101, 118 and 122 are shared but not cached. Neither flag
    /// implies the other, and both are set per id by separate statements.
    /// </summary>
    public bool[] cached = new bool[345];
    /// <summary>
    /// Indexed by id. Index 0 and the unassigned ids 232 to 253, 304, 309 and 339 stay null. Code
    /// that walks this array must expect null entries in the middle as well as at the start. Ids
    /// 279 to 289 do have names even though they have no constructor, so a non-null name does not
    /// guarantee a non-null constructor.
    /// </summary>
    public string[] names = new string[345];
    /// <summary>
    /// For a relative id, this holds the id of the absolute entry it stands for in this table:
    /// before maps to the top id, after to the bottom id, start to the left id and end to the right
    /// id. Example: padding-start 58 maps to 62, padding-left. A value of 0 means no mapping. It
    /// cannot collide with a real target, because no name is registered at id 0.
    /// </summary>
    public short[] lrtb = new short[345];
    /// <summary>
    /// Same role as lrtb, but start and end are swapped: start maps to the right id and end to the
    /// left id, while before and after map exactly as they do in lrtb. Example: border-start-width
    /// 40 gives 55 here, border-right-width, where lrtb gives 52, border-left-width.
    /// </summary>
    public short[] rltb = new short[345];
    /// <summary>
    /// Filled by reflection in the constructor with the public constructor that takes a single
    /// RenderingContext, for ids 1 to 231, 254 to 278, 290 to 303, 305 to 308, 310 to 338 and 340
    /// to 344. Ids 279 to 289 have names but no entry here. Type.GetConstructor returns null when a
    /// class has no matching public instance constructor, so a null slot can come from either case.
    /// This class fills the array but never invokes any entry.
    /// </summary>
    public ConstructorInfo[] _constructors = new ConstructorInfo[345];
    
    /// <summary>list of shared property instances; must
    /// be initialized by calling <c>populateSharedProperties</c>
    /// after the list of constructors is available</summary>
    protected Property[] _sharedProperties = new Property[345];
    
    /// <summary>
    /// Registers every property with the same statements in order: a nameToId entry, the matching
    /// names entry, then whichever flag and mapping entries apply. After the last name, a
    /// reflection pass fills _constructors. Ids are grouped by topic but are not contiguous, so the
    /// gaps 232 to 253, 304, 309 and 339 stay empty in every array. The name registration sits
    /// outside the try block, so an out-of-range index there does throw to the caller. Nothing here
    /// calls makeSingleSharedInstance, so _sharedProperties is still all null when the constructor
    /// returns.
    /// </summary>
    public BasePropertyFactory() {
      // Id 0 is never assigned, so slot 0 of every array keeps its default and the first real
      // entry is 1. Id 1 only allows inherit. It is not shared, cached, inherited or relative.
      nameToId["source-document"] = 1;
      names[1] = "source-document";
      allowsInherit[1] = true;
      // Id 2 is cached and allows inherit but is not shared, unlike ids 3 to 7 that follow.
      nameToId["role"] = 2;
      names[2] = "role";
      allowsInherit[2] = true;
      cached[2] = true;
      // Ids 3 to 7, absolute-position and the four edge offsets top, right, bottom and left, share
      // one flag set: allowsInherit, shared and cached, with no inherited or relative flag. Each
      // of the five statements sets the same trio, so a new id in this group needs all three set
      // by hand to match.
      nameToId["absolute-position"] = 3;
      names[3] = "absolute-position";
      allowsInherit[3] = true;
      shared[3] = true;
      cached[3] = true;
      // Worked lookup: nameToId["top"] gives 4, and names[4] gives "top" back. allowsInherit[4],
      // shared[4] and cached[4] are true, while inherited[4], relative[4] and
      // appendEvenIfNotInherited[4] are false. lrtb[4] and rltb[4] stay 0, because only relative
      // ids map.
      nameToId["top"] = 4;
      names[4] = "top";
      allowsInherit[4] = true;
      shared[4] = true;
      cached[4] = true;
      nameToId["right"] = 5;
      names[5] = "right";
      allowsInherit[5] = true;
      shared[5] = true;
      cached[5] = true;
      nameToId["bottom"] = 6;
      names[6] = "bottom";
      allowsInherit[6] = true;
      shared[6] = true;
      cached[6] = true;
      // These four offsets run top, right, bottom, left as ids 4 to 7. The border group 44 to 55,
      // the padding group 60 to 63 and the margin group 81 to 84 instead run top, bottom, left,
      // right. An id in one group therefore cannot be found by adding a constant to an id in
      // another group.
      nameToId["left"] = 7;
      names[7] = "left";
      allowsInherit[7] = true;
      shared[7] = true;
      cached[7] = true;
      // Ids 8 to 25, azimuth through volume, get only a name and a nameToId entry. Every flag
      // stays false and no mapping is set. Each of them still gets a constructor below and a
      // request in populateSharedProperties.
      nameToId["azimuth"] = 8;
      names[8] = "azimuth";
      nameToId["cue-after"] = 9;
      names[9] = "cue-after";
      nameToId["cue-before"] = 10;
      names[10] = "cue-before";
      nameToId["elevation"] = 11;
      names[11] = "elevation";
      nameToId["pause-after"] = 12;
      names[12] = "pause-after";
      nameToId["pause-before"] = 13;
      names[13] = "pause-before";
      nameToId["pitch"] = 14;
      names[14] = "pitch";
      nameToId["pitch-range"] = 15;
      names[15] = "pitch-range";
      nameToId["play-during"] = 16;
      names[16] = "play-during";
      nameToId["richness"] = 17;
      names[17] = "richness";
      nameToId["speak"] = 18;
      names[18] = "speak";
      nameToId["speak-header"] = 19;
      names[19] = "speak-header";
      nameToId["speak-numeral"] = 20;
      names[20] = "speak-numeral";
      nameToId["speak-punctuation"] = 21;
      names[21] = "speak-punctuation";
      nameToId["speak-rate"] = 22;
      names[22] = "speak-rate";
      nameToId["stress"] = 23;
      names[23] = "stress";
      nameToId["voice-family"] = 24;
      names[24] = "voice-family";
      nameToId["volume"] = 25;
      names[25] = "volume";
      // Ids 26 to 31 are the background group. All of them allow inherit and are shared, and all
      // but background-attachment 26 are also cached.
      nameToId["background-attachment"] = 26;
      names[26] = "background-attachment";
      allowsInherit[26] = true;
      shared[26] = true;
      nameToId["background-color"] = 27;
      names[27] = "background-color";
      allowsInherit[27] = true;
      shared[27] = true;
      cached[27] = true;
      nameToId["background-image"] = 28;
      names[28] = "background-image";
      allowsInherit[28] = true;
      shared[28] = true;
      cached[28] = true;
      nameToId["background-repeat"] = 29;
      names[29] = "background-repeat";
      allowsInherit[29] = true;
      shared[29] = true;
      cached[29] = true;
      nameToId["background-position-horizontal"] = 30;
      names[30] = "background-position-horizontal";
      allowsInherit[30] = true;
      shared[30] = true;
      cached[30] = true;
      nameToId["background-position-vertical"] = 31;
      names[31] = "background-position-vertical";
      allowsInherit[31] = true;
      shared[31] = true;
      cached[31] = true;
      // Ids 32 to 43 are the relative border group: four directions, each with color, style and
      // width. Each id is flagged relative and fills lrtb and rltb with an id from the absolute
      // group 44 to 55 that follows. The before and after entries point to the top and bottom ids
      // in both tables. Only start and end differ between lrtb and rltb.
      nameToId["border-before-color"] = 32;
      names[32] = "border-before-color";
      relative[32] = true;
      allowsInherit[32] = true;
      cached[32] = true;
      // Example: border-before-color 32 maps to 44, border-top-color, in both lrtb and rltb. The
      // color entries 32, 35 and 41 set no shared flag, while the style and width entries for each
      // direction are shared.
      lrtb[32] = 44;
      rltb[32] = 44;
      nameToId["border-before-style"] = 33;
      names[33] = "border-before-style";
      relative[33] = true;
      allowsInherit[33] = true;
      shared[33] = true;
      cached[33] = true;
      lrtb[33] = 45;
      rltb[33] = 45;
      nameToId["border-before-width"] = 34;
      names[34] = "border-before-width";
      relative[34] = true;
      allowsInherit[34] = true;
      shared[34] = true;
      cached[34] = true;
      lrtb[34] = 46;
      rltb[34] = 46;
      // The values are stored as literals rather than computed. In lrtb every border entry lands
      // exactly 12 above its own id: 35 maps to 47 and 37 to 49. rltb matches that offset only for
      // before and after. For start it gives plus 15, 38 to 53, and for end plus 9, 41 to 50.
      nameToId["border-after-color"] = 35;
      names[35] = "border-after-color";
      relative[35] = true;
      allowsInherit[35] = true;
      cached[35] = true;
      lrtb[35] = 47;
      rltb[35] = 47;
      nameToId["border-after-style"] = 36;
      names[36] = "border-after-style";
      relative[36] = true;
      allowsInherit[36] = true;
      shared[36] = true;
      cached[36] = true;
      lrtb[36] = 48;
      rltb[36] = 48;
      nameToId["border-after-width"] = 37;
      names[37] = "border-after-width";
      relative[37] = true;
      allowsInherit[37] = true;
      shared[37] = true;
      cached[37] = true;
      lrtb[37] = 49;
      rltb[37] = 49;
      // Here start and end first diverge. border-start-color 38 maps to 50, border-left-color,
      // under lrtb, and to 53, border-right-color, under rltb. The same pattern holds for style,
      // 39 to 51 or 54, and for width, 40 to 52 or 55.
      nameToId["border-start-color"] = 38;
      names[38] = "border-start-color";
      relative[38] = true;
      allowsInherit[38] = true;
      shared[38] = true;
      cached[38] = true;
      lrtb[38] = 50;
      rltb[38] = 53;
      nameToId["border-start-style"] = 39;
      names[39] = "border-start-style";
      relative[39] = true;
      allowsInherit[39] = true;
      shared[39] = true;
      cached[39] = true;
      lrtb[39] = 51;
      rltb[39] = 54;
      // Worked lookup: nameToId["border-start-width"] gives 40. relative[40] is true, so the
      // lookup continues into the mapping tables. lrtb[40] is 52, whose name is border-left-width,
      // and rltb[40] is 55, whose name is border-right-width. Neither 52 nor 55 is relative, so
      // the resolution takes one step.
      nameToId["border-start-width"] = 40;
      names[40] = "border-start-width";
      relative[40] = true;
      allowsInherit[40] = true;
      shared[40] = true;
      cached[40] = true;
      lrtb[40] = 52;
      rltb[40] = 55;
      nameToId["border-end-color"] = 41;
      names[41] = "border-end-color";
      relative[41] = true;
      allowsInherit[41] = true;
      cached[41] = true;
      // border-end-color 41 mirrors 38. lrtb gives 53, border-right-color, and rltb gives 50,
      // border-left-color. Reading rltb instead of lrtb therefore swaps the results for start and
      // end.
      lrtb[41] = 53;
      rltb[41] = 50;
      nameToId["border-end-style"] = 42;
      names[42] = "border-end-style";
      relative[42] = true;
      allowsInherit[42] = true;
      shared[42] = true;
      cached[42] = true;
      lrtb[42] = 54;
      rltb[42] = 51;
      // Worked lookup: nameToId["border-end-width"] gives 43, and lrtb[43] is 55 while rltb[43] is
      // 52. Compared with border-start-width 40, the two results are exchanged, which is the
      // intended symmetry between the tables for start and end.
      nameToId["border-end-width"] = 43;
      names[43] = "border-end-width";
      relative[43] = true;
      allowsInherit[43] = true;
      shared[43] = true;
      cached[43] = true;
      lrtb[43] = 55;
      rltb[43] = 52;
      // Ids 44 to 55 are the absolute border group: top, bottom, left and right, each with color,
      // style and width. None is flagged relative and lrtb and rltb stay 0 for them, so resolution
      // through the mapping arrays stops here after one step and never chains. The color entries
      // 44, 47, 50 and 53 are cached and allow inherit but are not shared. Every style and width
      // entry here is shared.
      nameToId["border-top-color"] = 44;
      names[44] = "border-top-color";
      allowsInherit[44] = true;
      cached[44] = true;
      nameToId["border-top-style"] = 45;
      names[45] = "border-top-style";
      allowsInherit[45] = true;
      shared[45] = true;
      cached[45] = true;
      nameToId["border-top-width"] = 46;
      names[46] = "border-top-width";
      allowsInherit[46] = true;
      shared[46] = true;
      cached[46] = true;
      nameToId["border-bottom-color"] = 47;
      names[47] = "border-bottom-color";
      allowsInherit[47] = true;
      cached[47] = true;
      nameToId["border-bottom-style"] = 48;
      names[48] = "border-bottom-style";
      allowsInherit[48] = true;
      shared[48] = true;
      cached[48] = true;
      nameToId["border-bottom-width"] = 49;
      names[49] = "border-bottom-width";
      allowsInherit[49] = true;
      shared[49] = true;
      cached[49] = true;
      // Each left or right absolute entry is the target of two relative entries. Id 50,
      // border-left-color, is reached from lrtb[38] and from rltb[41]. Renumbering an absolute id
      // means changing both of those literals above.
      nameToId["border-left-color"] = 50;
      names[50] = "border-left-color";
      allowsInherit[50] = true;
      cached[50] = true;
      nameToId["border-left-style"] = 51;
      names[51] = "border-left-style";
      allowsInherit[51] = true;
      shared[51] = true;
      cached[51] = true;
      nameToId["border-left-width"] = 52;
      names[52] = "border-left-width";
      allowsInherit[52] = true;
      shared[52] = true;
      cached[52] = true;
      nameToId["border-right-color"] = 53;
      names[53] = "border-right-color";
      allowsInherit[53] = true;
      cached[53] = true;
      nameToId["border-right-style"] = 54;
      names[54] = "border-right-style";
      allowsInherit[54] = true;
      shared[54] = true;
      cached[54] = true;
      nameToId["border-right-width"] = 55;
      names[55] = "border-right-width";
      allowsInherit[55] = true;
      shared[55] = true;
      cached[55] = true;
      // Ids 56 to 59 are the relative padding group, laid out like the border group. Before and
      // after map to padding-top 60 and padding-bottom 61 in both tables. Start maps to 62 under
      // lrtb and to 63 under rltb, and end does the reverse. Under lrtb each entry lands exactly 4
      // above its own id.
      nameToId["padding-before"] = 56;
      names[56] = "padding-before";
      relative[56] = true;
      allowsInherit[56] = true;
      shared[56] = true;
      cached[56] = true;
      lrtb[56] = 60;
      rltb[56] = 60;
      nameToId["padding-after"] = 57;
      names[57] = "padding-after";
      relative[57] = true;
      allowsInherit[57] = true;
      shared[57] = true;
      cached[57] = true;
      lrtb[57] = 61;
      rltb[57] = 61;
      // Worked lookup: nameToId["padding-start"] gives 58, and relative[58] is true. lrtb[58] is
      // 62, named padding-left. rltb[58] is 63, named padding-right.
      nameToId["padding-start"] = 58;
      names[58] = "padding-start";
      relative[58] = true;
      allowsInherit[58] = true;
      shared[58] = true;
      cached[58] = true;
      lrtb[58] = 62;
      rltb[58] = 63;
      nameToId["padding-end"] = 59;
      names[59] = "padding-end";
      relative[59] = true;
      allowsInherit[59] = true;
      shared[59] = true;
      cached[59] = true;
      lrtb[59] = 63;
      rltb[59] = 62;
      // Ids 60 to 63 are the absolute padding targets of the mapping above. They carry
      // allowsInherit, shared and cached, and no relative flag, so their lrtb and rltb entries
      // stay 0.
      nameToId["padding-top"] = 60;
      names[60] = "padding-top";
      allowsInherit[60] = true;
      shared[60] = true;
      cached[60] = true;
      nameToId["padding-bottom"] = 61;
      names[61] = "padding-bottom";
      allowsInherit[61] = true;
      shared[61] = true;
      cached[61] = true;
      nameToId["padding-left"] = 62;
      names[62] = "padding-left";
      allowsInherit[62] = true;
      shared[62] = true;
      cached[62] = true;
      nameToId["padding-right"] = 63;
      names[63] = "padding-right";
      allowsInherit[63] = true;
      shared[63] = true;
      cached[63] = true;
      // Ids 64 to 72 are the font group. Most are inherited and allow inherit. font-stretch 68 and
      // font-size-adjust 69 are neither, being only shared and cached.
      nameToId["font-family"] = 64;
      names[64] = "font-family";
      inherited[64] = true;
      allowsInherit[64] = true;
      shared[64] = true;
      cached[64] = true;
      nameToId["font-selection-strategy"] = 65;
      names[65] = "font-selection-strategy";
      inherited[65] = true;
      allowsInherit[65] = true;
      shared[65] = true;
      // font-size 66 and calculated-font-size 67 are inherited and cached but not shared, which
      // sets them apart from the inherited font ids around them. font-selection-strategy 65 is the
      // reverse: shared but not cached.
      nameToId["font-size"] = 66;
      names[66] = "font-size";
      inherited[66] = true;
      allowsInherit[66] = true;
      cached[66] = true;
      nameToId["calculated-font-size"] = 67;
      names[67] = "calculated-font-size";
      inherited[67] = true;
      allowsInherit[67] = true;
      cached[67] = true;
      nameToId["font-stretch"] = 68;
      names[68] = "font-stretch";
      shared[68] = true;
      cached[68] = true;
      nameToId["font-size-adjust"] = 69;
      names[69] = "font-size-adjust";
      shared[69] = true;
      cached[69] = true;
      nameToId["font-style"] = 70;
      names[70] = "font-style";
      inherited[70] = true;
      allowsInherit[70] = true;
      shared[70] = true;
      cached[70] = true;
      nameToId["font-variant"] = 71;
      names[71] = "font-variant";
      inherited[71] = true;
      allowsInherit[71] = true;
      shared[71] = true;
      cached[71] = true;
      nameToId["font-weight"] = 72;
      names[72] = "font-weight";
      inherited[72] = true;
      allowsInherit[72] = true;
      shared[72] = true;
      cached[72] = true;
      // Ids 73 to 75, country, language and script, are shared. Only language 74 is also cached.
      nameToId["country"] = 73;
      names[73] = "country";
      shared[73] = true;
      nameToId["language"] = 74;
      names[74] = "language";
      shared[74] = true;
      cached[74] = true;
      nameToId["script"] = 75;
      names[75] = "script";
      shared[75] = true;
      // hyphenate 76 is inherited and cached without allowsInherit. The next four hyphenation ids,
      // 77 to 80, are inherited and allow inherit but are neither shared nor cached.
      nameToId["hyphenate"] = 76;
      names[76] = "hyphenate";
      inherited[76] = true;
      cached[76] = true;
      nameToId["hyphenation-character"] = 77;
      names[77] = "hyphenation-character";
      inherited[77] = true;
      allowsInherit[77] = true;
      nameToId["hyphenation-push-character-count"] = 78;
      names[78] = "hyphenation-push-character-count";
      inherited[78] = true;
      allowsInherit[78] = true;
      nameToId["hyphenation-remain-character-count"] = 79;
      names[79] = "hyphenation-remain-character-count";
      inherited[79] = true;
      allowsInherit[79] = true;
      nameToId["hyphenation-ladder-count"] = 80;
      names[80] = "hyphenation-ladder-count";
      inherited[80] = true;
      allowsInherit[80] = true;
      // Ids 81 to 84 are the margins, with allowsInherit, shared and cached. No relative margin
      // ids exist in this table, and no lrtb or rltb entry points at 81 to 84.
      nameToId["margin-top"] = 81;
      names[81] = "margin-top";
      allowsInherit[81] = true;
      shared[81] = true;
      cached[81] = true;
      nameToId["margin-bottom"] = 82;
      names[82] = "margin-bottom";
      allowsInherit[82] = true;
      shared[82] = true;
      cached[82] = true;
      nameToId["margin-left"] = 83;
      names[83] = "margin-left";
      allowsInherit[83] = true;
      shared[83] = true;
      cached[83] = true;
      nameToId["margin-right"] = 84;
      names[84] = "margin-right";
      allowsInherit[84] = true;
      shared[84] = true;
      cached[84] = true;
      // space-before 85 and space-after 86 only allow inherit. space-end 89 and space-start 90
      // below have the same single flag and are registered after the two indent ids rather than
      // next to 85 and 86.
      nameToId["space-before"] = 85;
      names[85] = "space-before";
      allowsInherit[85] = true;
      nameToId["space-after"] = 86;
      names[86] = "space-after";
      allowsInherit[86] = true;
      // start-indent 87 and end-indent 88 are inherited, allow inherit, shared and cached. Their
      // names use start and end, but they have no relative flag and no mapping entries. A new id
      // that should map must set relative, lrtb and rltb explicitly.
      nameToId["start-indent"] = 87;
      names[87] = "start-indent";
      inherited[87] = true;
      allowsInherit[87] = true;
      shared[87] = true;
      cached[87] = true;
      nameToId["end-indent"] = 88;
      names[88] = "end-indent";
      inherited[88] = true;
      allowsInherit[88] = true;
      shared[88] = true;
      cached[88] = true;
      nameToId["space-end"] = 89;
      names[89] = "space-end";
      allowsInherit[89] = true;
      nameToId["space-start"] = 90;
      names[90] = "space-start";
      allowsInherit[90] = true;
      // relative-position 91 carries the same three flags as the margins: allowsInherit, shared
      // and cached, with no inherited flag.
      nameToId["relative-position"] = 91;
      names[91] = "relative-position";
      allowsInherit[91] = true;
      shared[91] = true;
      cached[91] = true;
      // Ids 92 to 96 are alignment and baseline entries. All of them are shared and cached, and
      // only display-align 95 is also inherited and allows inherit.
      nameToId["alignment-adjust"] = 92;
      names[92] = "alignment-adjust";
      shared[92] = true;
      cached[92] = true;
      nameToId["alignment-baseline"] = 93;
      names[93] = "alignment-baseline";
      shared[93] = true;
      cached[93] = true;
      nameToId["baseline-shift"] = 94;
      names[94] = "baseline-shift";
      shared[94] = true;
      cached[94] = true;
      nameToId["display-align"] = 95;
      names[95] = "display-align";
      inherited[95] = true;
      allowsInherit[95] = true;
      shared[95] = true;
      cached[95] = true;
      nameToId["dominant-baseline"] = 96;
      names[96] = "dominant-baseline";
      shared[96] = true;
      cached[96] = true;
      // relative-align 97 is cached only, and block-progression-dimension 98 has no flags.
      // inline-progression-dimension 101 is shared only, so the two dimension ids carry different
      // flags. The content height and width ids 99 and 100 are shared and cached.
      nameToId["relative-align"] = 97;
      names[97] = "relative-align";
      cached[97] = true;
      nameToId["block-progression-dimension"] = 98;
      names[98] = "block-progression-dimension";
      nameToId["content-height"] = 99;
      names[99] = "content-height";
      shared[99] = true;
      cached[99] = true;
      nameToId["content-width"] = 100;
      names[100] = "content-width";
      shared[100] = true;
      cached[100] = true;
      nameToId["inline-progression-dimension"] = 101;
      names[101] = "inline-progression-dimension";
      shared[101] = true;
      // scaling 102 and scaling-method 103 allow inherit and are shared and cached, but neither is
      // inherited.
      nameToId["scaling"] = 102;
      names[102] = "scaling";
      allowsInherit[102] = true;
      shared[102] = true;
      cached[102] = true;
      nameToId["scaling-method"] = 103;
      names[103] = "scaling-method";
      allowsInherit[103] = true;
      shared[103] = true;
      cached[103] = true;
      // Ids 104 to 115 are line and text treatment entries, and all of them are inherited and
      // allow inherit. Most are also shared and cached. The exceptions are hyphenation-keep 104,
      // which is shared but not cached, and line-height 106 and line-height-shift-adjustment 107,
      // which are cached but not shared.
      nameToId["hyphenation-keep"] = 104;
      names[104] = "hyphenation-keep";
      inherited[104] = true;
      allowsInherit[104] = true;
      shared[104] = true;
      nameToId["last-line-end-indent"] = 105;
      names[105] = "last-line-end-indent";
      inherited[105] = true;
      allowsInherit[105] = true;
      shared[105] = true;
      cached[105] = true;
      nameToId["line-height"] = 106;
      names[106] = "line-height";
      inherited[106] = true;
      allowsInherit[106] = true;
      cached[106] = true;
      nameToId["line-height-shift-adjustment"] = 107;
      names[107] = "line-height-shift-adjustment";
      inherited[107] = true;
      allowsInherit[107] = true;
      cached[107] = true;
      nameToId["line-stacking-strategy"] = 108;
      names[108] = "line-stacking-strategy";
      inherited[108] = true;
      allowsInherit[108] = true;
      shared[108] = true;
      cached[108] = true;
      nameToId["linefeed-treatment"] = 109;
      names[109] = "linefeed-treatment";
      inherited[109] = true;
      allowsInherit[109] = true;
      shared[109] = true;
      cached[109] = true;
      nameToId["white-space-treatment"] = 110;
      names[110] = "white-space-treatment";
      inherited[110] = true;
      allowsInherit[110] = true;
      shared[110] = true;
      cached[110] = true;
      nameToId["text-align"] = 111;
      names[111] = "text-align";
      inherited[111] = true;
      allowsInherit[111] = true;
      shared[111] = true;
      cached[111] = true;
      nameToId["text-align-last"] = 112;
      names[112] = "text-align-last";
      inherited[112] = true;
      allowsInherit[112] = true;
      shared[112] = true;
      cached[112] = true;
      nameToId["text-indent"] = 113;
      names[113] = "text-indent";
      inherited[113] = true;
      allowsInherit[113] = true;
      shared[113] = true;
      cached[113] = true;
      nameToId["white-space-collapse"] = 114;
      names[114] = "white-space-collapse";
      inherited[114] = true;
      allowsInherit[114] = true;
      shared[114] = true;
      cached[114] = true;
      nameToId["wrap-option"] = 115;
      names[115] = "wrap-option";
      inherited[115] = true;
      allowsInherit[115] = true;
      shared[115] = true;
      cached[115] = true;
      // character 116 is cached only. letter-spacing 117 has inherited, allowsInherit, shared and
      // cached. suppress-at-line-break 118 is shared and allows inherit but is not inherited.
      nameToId["character"] = 116;
      names[116] = "character";
      cached[116] = true;
      nameToId["letter-spacing"] = 117;
      names[117] = "letter-spacing";
      inherited[117] = true;
      allowsInherit[117] = true;
      shared[117] = true;
      cached[117] = true;
      nameToId["suppress-at-line-break"] = 118;
      names[118] = "suppress-at-line-break";
      allowsInherit[118] = true;
      shared[118] = true;
      // Ids 119 to 121 are the three text decoration entries, each with inherited, allowsInherit,
      // shared and cached. text-shadow 122, which follows, is shared only.
      nameToId["text-decoration-underline"] = 119;
      names[119] = "text-decoration-underline";
      inherited[119] = true;
      allowsInherit[119] = true;
      shared[119] = true;
      cached[119] = true;
      nameToId["text-decoration-overline"] = 120;
      names[120] = "text-decoration-overline";
      inherited[120] = true;
      allowsInherit[120] = true;
      shared[120] = true;
      cached[120] = true;
      nameToId["text-decoration-line-through"] = 121;
      names[121] = "text-decoration-line-through";
      inherited[121] = true;
      allowsInherit[121] = true;
      shared[121] = true;
      cached[121] = true;
      nameToId["text-shadow"] = 122;
      names[122] = "text-shadow";
      shared[122] = true;
      // text-transform 123 is inherited without allowsInherit, one of the entries where those two
      // flags differ. treat-as-word-space 124 gets no flags. word-spacing 125 is inherited, allows
      // inherit and is shared, but it is not cached.
      nameToId["text-transform"] = 123;
      names[123] = "text-transform";
      inherited[123] = true;
      shared[123] = true;
      cached[123] = true;
      nameToId["treat-as-word-space"] = 124;
      names[124] = "treat-as-word-space";
      nameToId["word-spacing"] = 125;
      names[125] = "word-spacing";
      inherited[125] = true;
      allowsInherit[125] = true;
      shared[125] = true;
      // color 126 is inherited, allows inherit and is cached, but it is not shared.
      // color-profile-name 127 only allows inherit, and rendering-intent 128 has no flags.
      nameToId["color"] = 126;
      names[126] = "color";
      inherited[126] = true;
      allowsInherit[126] = true;
      cached[126] = true;
      nameToId["color-profile-name"] = 127;
      names[127] = "color-profile-name";
      allowsInherit[127] = true;
      nameToId["rendering-intent"] = 128;
      names[128] = "rendering-intent";
      // clear 129 and float 130 are cached only. intrusion-displace 131 is inherited, allows
      // inherit and is cached.
      nameToId["clear"] = 129;
      names[129] = "clear";
      cached[129] = true;
      nameToId["float"] = 130;
      names[130] = "float";
      cached[130] = true;
      nameToId["intrusion-displace"] = 131;
      names[131] = "intrusion-displace";
      inherited[131] = true;
      allowsInherit[131] = true;
      cached[131] = true;
      // Ids 132 to 138 are break and keep entries. break-after and break-before allow inherit and
      // are shared and cached. keep-together is inherited, allows inherit and is shared, but it is
      // not cached. keep-with-next and keep-with-previous allow inherit and are shared without
      // being inherited. orphans and widows carry inherited, allowsInherit, shared and cached.
      nameToId["break-after"] = 132;
      names[132] = "break-after";
      allowsInherit[132] = true;
      shared[132] = true;
      cached[132] = true;
      nameToId["break-before"] = 133;
      names[133] = "break-before";
      allowsInherit[133] = true;
      shared[133] = true;
      cached[133] = true;
      nameToId["keep-together"] = 134;
      names[134] = "keep-together";
      inherited[134] = true;
      allowsInherit[134] = true;
      shared[134] = true;
      nameToId["keep-with-next"] = 135;
      names[135] = "keep-with-next";
      allowsInherit[135] = true;
      shared[135] = true;
      nameToId["keep-with-previous"] = 136;
      names[136] = "keep-with-previous";
      allowsInherit[136] = true;
      shared[136] = true;
      nameToId["orphans"] = 137;
      names[137] = "orphans";
      inherited[137] = true;
      allowsInherit[137] = true;
      shared[137] = true;
      cached[137] = true;
      nameToId["widows"] = 138;
      names[138] = "widows";
      inherited[138] = true;
      allowsInherit[138] = true;
      shared[138] = true;
      cached[138] = true;
      // clip 139 and overflow 140 are cached only. reference-orientation 141 allows inherit and is
      // cached but not shared. span 142 and the leader alignment and pattern ids 143 and 144 allow
      // inherit and are shared and cached.
      nameToId["clip"] = 139;
      names[139] = "clip";
      cached[139] = true;
      nameToId["overflow"] = 140;
      names[140] = "overflow";
      cached[140] = true;
      nameToId["reference-orientation"] = 141;
      names[141] = "reference-orientation";
      allowsInherit[141] = true;
      cached[141] = true;
      nameToId["span"] = 142;
      names[142] = "span";
      allowsInherit[142] = true;
      shared[142] = true;
      cached[142] = true;
      nameToId["leader-alignment"] = 143;
      names[143] = "leader-alignment";
      allowsInherit[143] = true;
      shared[143] = true;
      cached[143] = true;
      nameToId["leader-pattern"] = 144;
      names[144] = "leader-pattern";
      allowsInherit[144] = true;
      shared[144] = true;
      cached[144] = true;
      // leader-pattern-width 145 and leader-length 146 allow inherit and are cached but not
      // shared. rule-style 147 adds shared. rule-thickness 148 is inherited, shared and cached but
      // does not allow inherit.
      nameToId["leader-pattern-width"] = 145;
      names[145] = "leader-pattern-width";
      allowsInherit[145] = true;
      cached[145] = true;
      nameToId["leader-length"] = 146;
      names[146] = "leader-length";
      allowsInherit[146] = true;
      cached[146] = true;
      nameToId["rule-style"] = 147;
      names[147] = "rule-style";
      allowsInherit[147] = true;
      shared[147] = true;
      cached[147] = true;
      nameToId["rule-thickness"] = 148;
      names[148] = "rule-thickness";
      inherited[148] = true;
      shared[148] = true;
      cached[148] = true;
      // Most of ids 149 to 162 get no flags. The exceptions are 154 and 155, which are inherited
      // and appendEvenIfNotInherited, with 155 also cached, and 157 and 158, which are cached
      // only.
      nameToId["active-state"] = 149;
      names[149] = "active-state";
      nameToId["auto-restore"] = 150;
      names[150] = "auto-restore";
      nameToId["case-name"] = 151;
      names[151] = "case-name";
      nameToId["case-title"] = 152;
      names[152] = "case-title";
      nameToId["destination-placement-offset"] = 153;
      names[153] = "destination-placement-offset";
      // external-destination 154 and internal-destination 155 are two of the three ids that set
      // appendEvenIfNotInherited. The third is id 217, further down. Neither 154 nor 155 allows
      // inherit, even though both are inherited.
      nameToId["external-destination"] = 154;
      names[154] = "external-destination";
      inherited[154] = true;
      appendEvenIfNotInherited[154] = true;
      nameToId["internal-destination"] = 155;
      names[155] = "internal-destination";
      inherited[155] = true;
      appendEvenIfNotInherited[155] = true;
      cached[155] = true;
      nameToId["indicate-destination"] = 156;
      names[156] = "indicate-destination";
      nameToId["show-destination"] = 157;
      names[157] = "show-destination";
      cached[157] = true;
      nameToId["starting-state"] = 158;
      names[158] = "starting-state";
      cached[158] = true;
      nameToId["switch-to"] = 159;
      names[159] = "switch-to";
      nameToId["target-presentation-context"] = 160;
      names[160] = "target-presentation-context";
      nameToId["target-processing-context"] = 161;
      names[161] = "target-processing-context";
      nameToId["target-stylesheet"] = 162;
      names[162] = "target-stylesheet";
      // Ids 163 to 168 are marker and retrieve entries, all shared. Ids 163 to 166 are also
      // cached, while 167 and 168 are not.
      nameToId["marker-class-name"] = 163;
      names[163] = "marker-class-name";
      shared[163] = true;
      cached[163] = true;
      nameToId["retrieve-class-name"] = 164;
      names[164] = "retrieve-class-name";
      shared[164] = true;
      cached[164] = true;
      nameToId["retrieve-position"] = 165;
      names[165] = "retrieve-position";
      shared[165] = true;
      cached[165] = true;
      nameToId["retrieve-boundary"] = 166;
      names[166] = "retrieve-boundary";
      shared[166] = true;
      cached[166] = true;
      nameToId["retrieve-position-within-table"] = 167;
      names[167] = "retrieve-position-within-table";
      shared[167] = true;
      nameToId["retrieve-boundary-within-table"] = 168;
      names[168] = "retrieve-boundary-within-table";
      shared[168] = true;
      // Ids 169 to 172 are shared, and only format 169 is also cached.
      nameToId["format"] = 169;
      names[169] = "format";
      shared[169] = true;
      cached[169] = true;
      nameToId["grouping-separator"] = 170;
      names[170] = "grouping-separator";
      shared[170] = true;
      nameToId["grouping-size"] = 171;
      names[171] = "grouping-size";
      shared[171] = true;
      nameToId["letter-value"] = 172;
      names[172] = "letter-value";
      shared[172] = true;
      // Every id from 173 to 190 is shared, and most also allow inherit and are cached. The
      // exceptions are flow-name 178, master-name 181, master-reference 182 and region-name 190,
      // which are shared and cached but do not allow inherit, and media-usage 184, which is shared
      // only.
      nameToId["blank-or-not-blank"] = 173;
      names[173] = "blank-or-not-blank";
      allowsInherit[173] = true;
      shared[173] = true;
      cached[173] = true;
      nameToId["column-count"] = 174;
      names[174] = "column-count";
      allowsInherit[174] = true;
      shared[174] = true;
      cached[174] = true;
      nameToId["column-gap"] = 175;
      names[175] = "column-gap";
      allowsInherit[175] = true;
      shared[175] = true;
      cached[175] = true;
      nameToId["extent"] = 176;
      names[176] = "extent";
      allowsInherit[176] = true;
      shared[176] = true;
      cached[176] = true;
      nameToId["distance"] = 177;
      names[177] = "distance";
      allowsInherit[177] = true;
      shared[177] = true;
      cached[177] = true;
      nameToId["flow-name"] = 178;
      names[178] = "flow-name";
      shared[178] = true;
      cached[178] = true;
      nameToId["force-page-count"] = 179;
      names[179] = "force-page-count";
      allowsInherit[179] = true;
      shared[179] = true;
      cached[179] = true;
      nameToId["initial-page-number"] = 180;
      names[180] = "initial-page-number";
      allowsInherit[180] = true;
      shared[180] = true;
      cached[180] = true;
      nameToId["master-name"] = 181;
      names[181] = "master-name";
      shared[181] = true;
      cached[181] = true;
      nameToId["master-reference"] = 182;
      names[182] = "master-reference";
      shared[182] = true;
      cached[182] = true;
      nameToId["maximum-repeats"] = 183;
      names[183] = "maximum-repeats";
      allowsInherit[183] = true;
      shared[183] = true;
      cached[183] = true;
      nameToId["media-usage"] = 184;
      names[184] = "media-usage";
      shared[184] = true;
      nameToId["odd-or-even"] = 185;
      names[185] = "odd-or-even";
      allowsInherit[185] = true;
      shared[185] = true;
      cached[185] = true;
      nameToId["page-height"] = 186;
      names[186] = "page-height";
      allowsInherit[186] = true;
      shared[186] = true;
      cached[186] = true;
      nameToId["page-position"] = 187;
      names[187] = "page-position";
      allowsInherit[187] = true;
      shared[187] = true;
      cached[187] = true;
      nameToId["page-width"] = 188;
      names[188] = "page-width";
      allowsInherit[188] = true;
      shared[188] = true;
      cached[188] = true;
      nameToId["precedence"] = 189;
      names[189] = "precedence";
      allowsInherit[189] = true;
      shared[189] = true;
      cached[189] = true;
      nameToId["region-name"] = 190;
      names[190] = "region-name";
      shared[190] = true;
      cached[190] = true;
      // Of the four border precedence ids 191, 192, 194 and 196, only 194 sets a flag, shared.
      // border-collapse 193 is inherited, shared and cached, and border-separation 195 is
      // inherited and shared, both without allowsInherit. caption-side 197 has inherited,
      // allowsInherit, shared and cached.
      nameToId["border-after-precedence"] = 191;
      names[191] = "border-after-precedence";
      nameToId["border-before-precedence"] = 192;
      names[192] = "border-before-precedence";
      nameToId["border-collapse"] = 193;
      names[193] = "border-collapse";
      inherited[193] = true;
      shared[193] = true;
      cached[193] = true;
      nameToId["border-end-precedence"] = 194;
      names[194] = "border-end-precedence";
      shared[194] = true;
      nameToId["border-separation"] = 195;
      names[195] = "border-separation";
      inherited[195] = true;
      shared[195] = true;
      nameToId["border-start-precedence"] = 196;
      names[196] = "border-start-precedence";
      nameToId["caption-side"] = 197;
      names[197] = "caption-side";
      inherited[197] = true;
      allowsInherit[197] = true;
      shared[197] = true;
      cached[197] = true;
      // column-number 198 and column-width 199 are cached only, and empty-cells 200 has no flags.
      // Ids 201 to 208 are all shared and also cached, except starts-row 204, which is shared
      // only.
      nameToId["column-number"] = 198;
      names[198] = "column-number";
      cached[198] = true;
      nameToId["column-width"] = 199;
      names[199] = "column-width";
      cached[199] = true;
      nameToId["empty-cells"] = 200;
      names[200] = "empty-cells";
      nameToId["ends-row"] = 201;
      names[201] = "ends-row";
      shared[201] = true;
      cached[201] = true;
      nameToId["number-columns-repeated"] = 202;
      names[202] = "number-columns-repeated";
      shared[202] = true;
      cached[202] = true;
      nameToId["number-columns-spanned"] = 203;
      names[203] = "number-columns-spanned";
      shared[203] = true;
      cached[203] = true;
      nameToId["starts-row"] = 204;
      names[204] = "starts-row";
      shared[204] = true;
      nameToId["number-rows-spanned"] = 205;
      names[205] = "number-rows-spanned";
      shared[205] = true;
      cached[205] = true;
      nameToId["table-layout"] = 206;
      names[206] = "table-layout";
      shared[206] = true;
      cached[206] = true;
      nameToId["table-omit-footer-at-break"] = 207;
      names[207] = "table-omit-footer-at-break";
      shared[207] = true;
      cached[207] = true;
      nameToId["table-omit-header-at-break"] = 208;
      names[208] = "table-omit-header-at-break";
      shared[208] = true;
      cached[208] = true;
      // direction 209, unicode-bidi 214 and writing-mode 215 are shared and cached, and
      // writing-mode is also inherited without allowsInherit. The glyph orientation ids 210 and
      // 211 are shared only. text-altitude 212 and text-depth 213 only allow inherit. content-type
      // 216 is shared only.
      nameToId["direction"] = 209;
      names[209] = "direction";
      shared[209] = true;
      cached[209] = true;
      nameToId["glyph-orientation-horizontal"] = 210;
      names[210] = "glyph-orientation-horizontal";
      shared[210] = true;
      nameToId["glyph-orientation-vertical"] = 211;
      names[211] = "glyph-orientation-vertical";
      shared[211] = true;
      nameToId["text-altitude"] = 212;
      names[212] = "text-altitude";
      allowsInherit[212] = true;
      nameToId["text-depth"] = 213;
      names[213] = "text-depth";
      allowsInherit[213] = true;
      nameToId["unicode-bidi"] = 214;
      names[214] = "unicode-bidi";
      shared[214] = true;
      cached[214] = true;
      nameToId["writing-mode"] = 215;
      names[215] = "writing-mode";
      inherited[215] = true;
      shared[215] = true;
      cached[215] = true;
      nameToId["content-type"] = 216;
      names[216] = "content-type";
      shared[216] = true;
      // id 217 is cached and appendEvenIfNotInherited, with neither inherited nor allowsInherit.
      // It is the only appendEvenIfNotInherited entry that is not also inherited.
      nameToId["id"] = 217;
      names[217] = "id";
      appendEvenIfNotInherited[217] = true;
      cached[217] = true;
      // provisional-label-separation 218 allows inherit and is shared and cached.
      // provisional-distance-between-starts 219 has those flags and is also inherited. ref-id 220
      // and src 222 only allow inherit. score-spaces 221 and visibility 223 are inherited, allow
      // inherit and are shared. z-index 224 allows inherit and is shared and cached.
      nameToId["provisional-label-separation"] = 218;
      names[218] = "provisional-label-separation";
      allowsInherit[218] = true;
      shared[218] = true;
      cached[218] = true;
      nameToId["provisional-distance-between-starts"] = 219;
      names[219] = "provisional-distance-between-starts";
      inherited[219] = true;
      allowsInherit[219] = true;
      shared[219] = true;
      cached[219] = true;
      nameToId["ref-id"] = 220;
      names[220] = "ref-id";
      allowsInherit[220] = true;
      nameToId["score-spaces"] = 221;
      names[221] = "score-spaces";
      inherited[221] = true;
      allowsInherit[221] = true;
      shared[221] = true;
      nameToId["src"] = 222;
      names[222] = "src";
      allowsInherit[222] = true;
      nameToId["visibility"] = 223;
      names[223] = "visibility";
      inherited[223] = true;
      allowsInherit[223] = true;
      shared[223] = true;
      nameToId["z-index"] = 224;
      names[224] = "z-index";
      allowsInherit[224] = true;
      shared[224] = true;
      cached[224] = true;
      // index-class 225 and page-number-treatment 228 have no flags. index-key 226 and
      // ref-index-key 227 are cached only. The three merge ids 229 to 231 allow inherit and are
      // shared and cached.
      nameToId["index-class"] = 225;
      names[225] = "index-class";
      nameToId["index-key"] = 226;
      names[226] = "index-key";
      cached[226] = true;
      nameToId["ref-index-key"] = 227;
      names[227] = "ref-index-key";
      cached[227] = true;
      nameToId["page-number-treatment"] = 228;
      names[228] = "page-number-treatment";
      nameToId["merge-pages-across-index-key-references"] = 229;
      names[229] = "merge-pages-across-index-key-references";
      allowsInherit[229] = true;
      shared[229] = true;
      cached[229] = true;
      nameToId["merge-sequential-page-numbers"] = 230;
      names[230] = "merge-sequential-page-numbers";
      allowsInherit[230] = true;
      shared[230] = true;
      cached[230] = true;
      nameToId["merge-ranges-across-index-key-references"] = 231;
      names[231] = "merge-ranges-across-index-key-references";
      allowsInherit[231] = true;
      shared[231] = true;
      cached[231] = true;
      // The id sequence jumps from 231 to 254. Ids 232 to 253 get no name and no nameToId entry,
      // and all their flags stay false. Their constructor and shared slots are never assigned, so
      // the arrays keep their defaults there. Ids 254 to 257 are cached only, and 258 to 261 are
      // shared only.
      nameToId["space-minimum"] = 254;
      names[254] = "space-minimum";
      cached[254] = true;
      nameToId["space-maximum"] = 255;
      names[255] = "space-maximum";
      cached[255] = true;
      nameToId["space-optimum"] = 256;
      names[256] = "space-optimum";
      cached[256] = true;
      nameToId["space-retain"] = 257;
      names[257] = "space-retain";
      cached[257] = true;
      nameToId["space-precedence"] = 258;
      names[258] = "space-precedence";
      shared[258] = true;
      nameToId["length-conditional-conditionality"] = 259;
      names[259] = "length-conditional-conditionality";
      shared[259] = true;
      nameToId["inline-progression-direction"] = 260;
      names[260] = "inline-progression-direction";
      shared[260] = true;
      nameToId["block-progression-direction"] = 261;
      names[261] = "block-progression-direction";
      shared[261] = true;
      // hyperlinknumber 262 is inherited and has no other flag. Its constructor comes from a
      // different namespace than every other entry. populateSharedProperties never requests an
      // instance for it, so _sharedProperties[262] stays null.
      nameToId["hyperlinknumber"] = 262;
      names[262] = "hyperlinknumber";
      inherited[262] = true;
      // Ids 263 to 273, subject through open, have no flags except title 266, which is cached.
      // kern 274 is inherited only.
      nameToId["subject"] = 263;
      names[263] = "subject";
      nameToId["author"] = 264;
      names[264] = "author";
      nameToId["keywords"] = 265;
      names[265] = "keywords";
      nameToId["title"] = 266;
      names[266] = "title";
      cached[266] = true;
      nameToId["creator"] = 267;
      names[267] = "creator";
      nameToId["page-mode"] = 268;
      names[268] = "page-mode";
      nameToId["print-scaling"] = 269;
      names[269] = "print-scaling";
      nameToId["dpi"] = 270;
      names[270] = "dpi";
      nameToId["description"] = 271;
      names[271] = "description";
      nameToId["mime-type"] = 272;
      names[272] = "mime-type";
      nameToId["open"] = 273;
      names[273] = "open";
      nameToId["kern"] = 274;
      names[274] = "kern";
      inherited[274] = true;
      // Ids 275 to 278, the four counter entries, are cached only.
      nameToId["counter-name"] = 275;
      names[275] = "counter-name";
      cached[275] = true;
      nameToId["counter-post-increment"] = 276;
      names[276] = "counter-post-increment";
      cached[276] = true;
      nameToId["counter-pre-increment"] = 277;
      names[277] = "counter-pre-increment";
      cached[277] = true;
      nameToId["counter-initial-value"] = 278;
      names[278] = "counter-initial-value";
      cached[278] = true;
      // Ids 279 to 289 are registered by name only. They get nameToId and names entries but no
      // flags, no constructor in the reflection pass below and no request in
      // populateSharedProperties. Their _constructors and _sharedProperties slots remain null,
      // while a lookup by name still finds their ids.
      nameToId["underline-score-color"] = 279;
      names[279] = "underline-score-color";
      nameToId["overline-score-color"] = 280;
      names[280] = "overline-score-color";
      nameToId["through-score-color"] = 281;
      names[281] = "through-score-color";
      nameToId["within-column"] = 282;
      names[282] = "within-column";
      nameToId["within-page"] = 283;
      names[283] = "within-page";
      nameToId["within-line"] = 284;
      names[284] = "within-line";
      nameToId["minimum"] = 285;
      names[285] = "minimum";
      nameToId["maximum"] = 286;
      names[286] = "maximum";
      nameToId["optimum"] = 287;
      names[287] = "optimum";
      nameToId["conditionality"] = 288;
      names[288] = "conditionality";
      nameToId["length"] = 289;
      names[289] = "length";
      // Ids 290 to 294 have no flags. Unlike 279 to 289, each of them gets a constructor and a
      // shared-instance request.
      nameToId["range-minimum"] = 290;
      names[290] = "range-minimum";
      nameToId["range-maximum"] = 291;
      names[291] = "range-maximum";
      nameToId["range-optimum"] = 292;
      names[292] = "range-optimum";
      nameToId["bsep-block-progression-direction"] = 293;
      names[293] = "bsep-block-progression-direction";
      nameToId["bsep-inline-progression-direction"] = 294;
      names[294] = "bsep-inline-progression-direction";
      // id 295 has no flags. Ids 296 to 299, flow-map-name through region-name-reference, are
      // shared and cached.
      nameToId["ibex-warning-on-overflow"] = 295;
      names[295] = "ibex-warning-on-overflow";
      nameToId["flow-map-name"] = 296;
      names[296] = "flow-map-name";
      shared[296] = true;
      cached[296] = true;
      nameToId["flow-name-reference"] = 297;
      names[297] = "flow-name-reference";
      shared[297] = true;
      cached[297] = true;
      nameToId["flow-map-reference"] = 298;
      names[298] = "flow-map-reference";
      shared[298] = true;
      cached[298] = true;
      nameToId["region-name-reference"] = 299;
      names[299] = "region-name-reference";
      shared[299] = true;
      cached[299] = true;
      // Ids 300 to 303 and 305 to 308 use colon-prefixed names, stored exactly as written with the
      // colon included, so a lookup must pass the full string. The bleed entries 300 to 303 allow
      // inherit and are shared.
      nameToId["ibex:bleed-top-width"] = 300;
      names[300] = "ibex:bleed-top-width";
      allowsInherit[300] = true;
      shared[300] = true;
      nameToId["ibex:bleed-left-width"] = 301;
      names[301] = "ibex:bleed-left-width";
      allowsInherit[301] = true;
      shared[301] = true;
      nameToId["ibex:bleed-bottom-width"] = 302;
      names[302] = "ibex:bleed-bottom-width";
      allowsInherit[302] = true;
      shared[302] = true;
      nameToId["ibex:bleed-right-width"] = 303;
      names[303] = "ibex:bleed-right-width";
      allowsInherit[303] = true;
      shared[303] = true;
      // Id 304 between the bleed and trim runs is never registered. The trim entries 305 to 308
      // have the same flags as the bleed entries: allowsInherit and shared.
      nameToId["ibex:trim-top-width"] = 305;
      names[305] = "ibex:trim-top-width";
      allowsInherit[305] = true;
      shared[305] = true;
      nameToId["ibex:trim-left-width"] = 306;
      names[306] = "ibex:trim-left-width";
      allowsInherit[306] = true;
      shared[306] = true;
      nameToId["ibex:trim-bottom-width"] = 307;
      names[307] = "ibex:trim-bottom-width";
      allowsInherit[307] = true;
      shared[307] = true;
      nameToId["ibex:trim-right-width"] = 308;
      names[308] = "ibex:trim-right-width";
      allowsInherit[308] = true;
      shared[308] = true;
      // Id 309 is skipped before this run. Ids 310 to 312 are shared only, and the four radius ids
      // 313 to 316 and id 317 after them have no flags.
      nameToId["ibex:overprint-stroking"] = 310;
      names[310] = "ibex:overprint-stroking";
      shared[310] = true;
      nameToId["ibex:overprint-nonstroking"] = 311;
      names[311] = "ibex:overprint-nonstroking";
      shared[311] = true;
      nameToId["ibex:overprint-mode"] = 312;
      names[312] = "ibex:overprint-mode";
      shared[312] = true;
      nameToId["ibex:radius-top-left"] = 313;
      names[313] = "ibex:radius-top-left";
      nameToId["ibex:radius-top-right"] = 314;
      names[314] = "ibex:radius-top-right";
      nameToId["ibex:radius-bottom-left"] = 315;
      names[315] = "ibex:radius-bottom-left";
      nameToId["ibex:radius-bottom-right"] = 316;
      names[316] = "ibex:radius-bottom-right";
      nameToId["ibex:keep-with-body"] = 317;
      names[317] = "ibex:keep-with-body";
      // Ids 318 to 323 are change-bar entries, all shared. Class 318 and placement 321 do not
      // allow inherit, while color, offset, style and width do.
      nameToId["change-bar-class"] = 318;
      names[318] = "change-bar-class";
      shared[318] = true;
      nameToId["change-bar-color"] = 319;
      names[319] = "change-bar-color";
      allowsInherit[319] = true;
      shared[319] = true;
      nameToId["change-bar-offset"] = 320;
      names[320] = "change-bar-offset";
      allowsInherit[320] = true;
      shared[320] = true;
      nameToId["change-bar-placement"] = 321;
      names[321] = "change-bar-placement";
      shared[321] = true;
      nameToId["change-bar-style"] = 322;
      names[322] = "change-bar-style";
      allowsInherit[322] = true;
      shared[322] = true;
      nameToId["change-bar-width"] = 323;
      names[323] = "change-bar-width";
      allowsInherit[323] = true;
      shared[323] = true;
      // Ids 324 to 334, the xmp update, window and subsample entries, are each shared only.
      nameToId["xmp-update-creation-date"] = 324;
      names[324] = "xmp-update-creation-date";
      shared[324] = true;
      nameToId["xmp-update-modification-date"] = 325;
      names[325] = "xmp-update-modification-date";
      shared[325] = true;
      nameToId["xmp-update-producer"] = 326;
      names[326] = "xmp-update-producer";
      shared[326] = true;
      nameToId["hide-toolbar"] = 327;
      names[327] = "hide-toolbar";
      shared[327] = true;
      nameToId["hide-menubar"] = 328;
      names[328] = "hide-menubar";
      shared[328] = true;
      nameToId["hide-window-ui"] = 329;
      names[329] = "hide-window-ui";
      shared[329] = true;
      nameToId["fit-window"] = 330;
      names[330] = "fit-window";
      shared[330] = true;
      nameToId["center-window"] = 331;
      names[331] = "center-window";
      shared[331] = true;
      nameToId["display-doc-title"] = 332;
      names[332] = "display-doc-title";
      shared[332] = true;
      nameToId["subsample-threshold"] = 333;
      names[333] = "subsample-threshold";
      shared[333] = true;
      nameToId["subsample-sample-size"] = 334;
      names[334] = "subsample-sample-size";
      shared[334] = true;
      // name 335 and value 336 have no flags. border-type 337 is inherited and shared without
      // allowsInherit.
      nameToId["name"] = 335;
      names[335] = "name";
      nameToId["value"] = 336;
      names[336] = "value";
      nameToId["border-type"] = 337;
      names[337] = "border-type";
      inherited[337] = true;
      shared[337] = true;
      // marginalia-destination-area 338 has no flags. Id 339 after it is never registered.
      nameToId["marginalia-destination-area"] = 338;
      names[338] = "marginalia-destination-area";
      // Ids 340 to 343 are the four border break entries. They have no flags and no relative
      // mapping, despite their before, after, start and end names.
      nameToId["border-before-break"] = 340;
      names[340] = "border-before-break";
      nameToId["border-after-break"] = 341;
      names[341] = "border-after-break";
      nameToId["border-start-break"] = 342;
      names[342] = "border-start-break";
      nameToId["border-end-break"] = 343;
      names[343] = "border-end-break";
      // id 344 is the highest registered id and has no flags. 345 is the smallest array length
      // that can index it.
      nameToId["ibex-overflow-normalize-ref"] = 344;
      names[344] = "ibex-overflow-normalize-ref";
      // Every lookup below asks for a public constructor whose only parameter is a
      // RenderingContext, and one array serves every call. A property class whose public
      // constructor takes other parameters, or none, makes GetConstructor return null and leaves a
      // null slot without raising an error.
      Type[] parameterTypes = new Type[]{typeof(RenderingContext)};
      
      // All reflection calls share one try block with an empty catch. If any statement throws,
      // control leaves the block at that point. That entry and every later one keep their null
      // default, while earlier entries are kept. No exception reaches the caller, and nothing
      // records that one happened.
      try {
        // Each statement pairs an id with its class by index alone. Nothing here checks the class
        // against names[id], so when a property is added, the index in this statement must match
        // the id used in the name registration above.
        _constructors[1] = typeof(generated.SourceDocumentProperty).GetConstructor(parameterTypes);
        _constructors[2] = typeof(generated.RoleProperty).GetConstructor(parameterTypes);
        _constructors[3] = typeof(generated.AbsolutePositionProperty).GetConstructor(parameterTypes);
        _constructors[4] = typeof(generated.TopProperty).GetConstructor(parameterTypes);
        _constructors[5] = typeof(generated.RightProperty).GetConstructor(parameterTypes);
        _constructors[6] = typeof(generated.BottomProperty).GetConstructor(parameterTypes);
        _constructors[7] = typeof(generated.LeftProperty).GetConstructor(parameterTypes);
        _constructors[8] = typeof(generated.AzimuthProperty).GetConstructor(parameterTypes);
        _constructors[9] = typeof(generated.CueAfterProperty).GetConstructor(parameterTypes);
        _constructors[10] = typeof(generated.CueBeforeProperty).GetConstructor(parameterTypes);
        _constructors[11] = typeof(generated.ElevationProperty).GetConstructor(parameterTypes);
        _constructors[12] = typeof(generated.PauseAfterProperty).GetConstructor(parameterTypes);
        _constructors[13] = typeof(generated.PauseBeforeProperty).GetConstructor(parameterTypes);
        _constructors[14] = typeof(generated.PitchProperty).GetConstructor(parameterTypes);
        _constructors[15] = typeof(generated.PitchRangeProperty).GetConstructor(parameterTypes);
        _constructors[16] = typeof(generated.PlayDuringProperty).GetConstructor(parameterTypes);
        _constructors[17] = typeof(generated.RichnessProperty).GetConstructor(parameterTypes);
        _constructors[18] = typeof(generated.SpeakProperty).GetConstructor(parameterTypes);
        _constructors[19] = typeof(generated.SpeakHeaderProperty).GetConstructor(parameterTypes);
        _constructors[20] = typeof(generated.SpeakNumeralProperty).GetConstructor(parameterTypes);
        _constructors[21] = typeof(generated.SpeakPunctuationProperty).GetConstructor(parameterTypes);
        _constructors[22] = typeof(generated.SpeakRateProperty).GetConstructor(parameterTypes);
        _constructors[23] = typeof(generated.StressProperty).GetConstructor(parameterTypes);
        _constructors[24] = typeof(generated.VoiceFamilyProperty).GetConstructor(parameterTypes);
        _constructors[25] = typeof(generated.VolumeProperty).GetConstructor(parameterTypes);
        _constructors[26] = typeof(generated.BackgroundAttachmentProperty).GetConstructor(parameterTypes);
        _constructors[27] = typeof(generated.BackgroundColorProperty).GetConstructor(parameterTypes);
        _constructors[28] = typeof(generated.BackgroundImageProperty).GetConstructor(parameterTypes);
        _constructors[29] = typeof(generated.BackgroundRepeatProperty).GetConstructor(parameterTypes);
        _constructors[30] = typeof(generated.BackgroundPositionHorizontalProperty).GetConstructor(parameterTypes);
        _constructors[31] = typeof(generated.BackgroundPositionVerticalProperty).GetConstructor(parameterTypes);
        // The relative ids 32 to 43 get constructors like every other id. Nothing in this pass
        // reads relative, lrtb or rltb.
        _constructors[32] = typeof(generated.BorderBeforeColorProperty).GetConstructor(parameterTypes);
        _constructors[33] = typeof(generated.BorderBeforeStyleProperty).GetConstructor(parameterTypes);
        _constructors[34] = typeof(generated.BorderBeforeWidthProperty).GetConstructor(parameterTypes);
        _constructors[35] = typeof(generated.BorderAfterColorProperty).GetConstructor(parameterTypes);
        _constructors[36] = typeof(generated.BorderAfterStyleProperty).GetConstructor(parameterTypes);
        _constructors[37] = typeof(generated.BorderAfterWidthProperty).GetConstructor(parameterTypes);
        _constructors[38] = typeof(generated.BorderStartColorProperty).GetConstructor(parameterTypes);
        _constructors[39] = typeof(generated.BorderStartStyleProperty).GetConstructor(parameterTypes);
        _constructors[40] = typeof(generated.BorderStartWidthProperty).GetConstructor(parameterTypes);
        _constructors[41] = typeof(generated.BorderEndColorProperty).GetConstructor(parameterTypes);
        _constructors[42] = typeof(generated.BorderEndStyleProperty).GetConstructor(parameterTypes);
        _constructors[43] = typeof(generated.BorderEndWidthProperty).GetConstructor(parameterTypes);
        _constructors[44] = typeof(generated.BorderTopColorProperty).GetConstructor(parameterTypes);
        _constructors[45] = typeof(generated.BorderTopStyleProperty).GetConstructor(parameterTypes);
        _constructors[46] = typeof(generated.BorderTopWidthProperty).GetConstructor(parameterTypes);
        _constructors[47] = typeof(generated.BorderBottomColorProperty).GetConstructor(parameterTypes);
        _constructors[48] = typeof(generated.BorderBottomStyleProperty).GetConstructor(parameterTypes);
        _constructors[49] = typeof(generated.BorderBottomWidthProperty).GetConstructor(parameterTypes);
        _constructors[50] = typeof(generated.BorderLeftColorProperty).GetConstructor(parameterTypes);
        _constructors[51] = typeof(generated.BorderLeftStyleProperty).GetConstructor(parameterTypes);
        _constructors[52] = typeof(generated.BorderLeftWidthProperty).GetConstructor(parameterTypes);
        _constructors[53] = typeof(generated.BorderRightColorProperty).GetConstructor(parameterTypes);
        _constructors[54] = typeof(generated.BorderRightStyleProperty).GetConstructor(parameterTypes);
        _constructors[55] = typeof(generated.BorderRightWidthProperty).GetConstructor(parameterTypes);
        _constructors[56] = typeof(generated.PaddingBeforeProperty).GetConstructor(parameterTypes);
        _constructors[57] = typeof(generated.PaddingAfterProperty).GetConstructor(parameterTypes);
        _constructors[58] = typeof(generated.PaddingStartProperty).GetConstructor(parameterTypes);
        _constructors[59] = typeof(generated.PaddingEndProperty).GetConstructor(parameterTypes);
        _constructors[60] = typeof(generated.PaddingTopProperty).GetConstructor(parameterTypes);
        _constructors[61] = typeof(generated.PaddingBottomProperty).GetConstructor(parameterTypes);
        _constructors[62] = typeof(generated.PaddingLeftProperty).GetConstructor(parameterTypes);
        _constructors[63] = typeof(generated.PaddingRightProperty).GetConstructor(parameterTypes);
        _constructors[64] = typeof(generated.FontFamilyProperty).GetConstructor(parameterTypes);
        _constructors[65] = typeof(generated.FontSelectionStrategyProperty).GetConstructor(parameterTypes);
        _constructors[66] = typeof(generated.FontSizeProperty).GetConstructor(parameterTypes);
        _constructors[67] = typeof(generated.CalculatedFontSizeProperty).GetConstructor(parameterTypes);
        _constructors[68] = typeof(generated.FontStretchProperty).GetConstructor(parameterTypes);
        _constructors[69] = typeof(generated.FontSizeAdjustProperty).GetConstructor(parameterTypes);
        _constructors[70] = typeof(generated.FontStyleProperty).GetConstructor(parameterTypes);
        _constructors[71] = typeof(generated.FontVariantProperty).GetConstructor(parameterTypes);
        _constructors[72] = typeof(generated.FontWeightProperty).GetConstructor(parameterTypes);
        _constructors[73] = typeof(generated.CountryProperty).GetConstructor(parameterTypes);
        _constructors[74] = typeof(generated.LanguageProperty).GetConstructor(parameterTypes);
        _constructors[75] = typeof(generated.ScriptProperty).GetConstructor(parameterTypes);
        _constructors[76] = typeof(generated.HyphenateProperty).GetConstructor(parameterTypes);
        _constructors[77] = typeof(generated.HyphenationCharacterProperty).GetConstructor(parameterTypes);
        _constructors[78] = typeof(generated.HyphenationPushCharacterCountProperty).GetConstructor(parameterTypes);
        _constructors[79] = typeof(generated.HyphenationRemainCharacterCountProperty).GetConstructor(parameterTypes);
        _constructors[80] = typeof(generated.HyphenationLadderCountProperty).GetConstructor(parameterTypes);
        _constructors[81] = typeof(generated.MarginTopProperty).GetConstructor(parameterTypes);
        _constructors[82] = typeof(generated.MarginBottomProperty).GetConstructor(parameterTypes);
        _constructors[83] = typeof(generated.MarginLeftProperty).GetConstructor(parameterTypes);
        _constructors[84] = typeof(generated.MarginRightProperty).GetConstructor(parameterTypes);
        _constructors[85] = typeof(generated.SpaceBeforeProperty).GetConstructor(parameterTypes);
        _constructors[86] = typeof(generated.SpaceAfterProperty).GetConstructor(parameterTypes);
        _constructors[87] = typeof(generated.StartIndentProperty).GetConstructor(parameterTypes);
        _constructors[88] = typeof(generated.EndIndentProperty).GetConstructor(parameterTypes);
        _constructors[89] = typeof(generated.SpaceEndProperty).GetConstructor(parameterTypes);
        _constructors[90] = typeof(generated.SpaceStartProperty).GetConstructor(parameterTypes);
        _constructors[91] = typeof(generated.RelativePositionProperty).GetConstructor(parameterTypes);
        _constructors[92] = typeof(generated.AlignmentAdjustProperty).GetConstructor(parameterTypes);
        _constructors[93] = typeof(generated.AlignmentBaselineProperty).GetConstructor(parameterTypes);
        _constructors[94] = typeof(generated.BaselineShiftProperty).GetConstructor(parameterTypes);
        _constructors[95] = typeof(generated.DisplayAlignProperty).GetConstructor(parameterTypes);
        _constructors[96] = typeof(generated.DominantBaselineProperty).GetConstructor(parameterTypes);
        _constructors[97] = typeof(generated.RelativeAlignProperty).GetConstructor(parameterTypes);
        _constructors[98] = typeof(generated.BlockProgressionDimensionProperty).GetConstructor(parameterTypes);
        _constructors[99] = typeof(generated.ContentHeightProperty).GetConstructor(parameterTypes);
        _constructors[100] = typeof(generated.ContentWidthProperty).GetConstructor(parameterTypes);
        _constructors[101] = typeof(generated.InlineProgressionDimensionProperty).GetConstructor(parameterTypes);
        _constructors[102] = typeof(generated.ScalingProperty).GetConstructor(parameterTypes);
        _constructors[103] = typeof(generated.ScalingMethodProperty).GetConstructor(parameterTypes);
        _constructors[104] = typeof(generated.HyphenationKeepProperty).GetConstructor(parameterTypes);
        _constructors[105] = typeof(generated.LastLineEndIndentProperty).GetConstructor(parameterTypes);
        _constructors[106] = typeof(generated.LineHeightProperty).GetConstructor(parameterTypes);
        _constructors[107] = typeof(generated.LineHeightShiftAdjustmentProperty).GetConstructor(parameterTypes);
        _constructors[108] = typeof(generated.LineStackingStrategyProperty).GetConstructor(parameterTypes);
        _constructors[109] = typeof(generated.LinefeedTreatmentProperty).GetConstructor(parameterTypes);
        _constructors[110] = typeof(generated.WhiteSpaceTreatmentProperty).GetConstructor(parameterTypes);
        _constructors[111] = typeof(generated.TextAlignProperty).GetConstructor(parameterTypes);
        _constructors[112] = typeof(generated.TextAlignLastProperty).GetConstructor(parameterTypes);
        _constructors[113] = typeof(generated.TextIndentProperty).GetConstructor(parameterTypes);
        _constructors[114] = typeof(generated.WhiteSpaceCollapseProperty).GetConstructor(parameterTypes);
        _constructors[115] = typeof(generated.WrapOptionProperty).GetConstructor(parameterTypes);
        _constructors[116] = typeof(generated.CharacterProperty).GetConstructor(parameterTypes);
        _constructors[117] = typeof(generated.LetterSpacingProperty).GetConstructor(parameterTypes);
        _constructors[118] = typeof(generated.SuppressAtLineBreakProperty).GetConstructor(parameterTypes);
        _constructors[119] = typeof(generated.TextDecorationUnderlineProperty).GetConstructor(parameterTypes);
        _constructors[120] = typeof(generated.TextDecorationOverlineProperty).GetConstructor(parameterTypes);
        _constructors[121] = typeof(generated.TextDecorationLineThroughProperty).GetConstructor(parameterTypes);
        _constructors[122] = typeof(generated.TextShadowProperty).GetConstructor(parameterTypes);
        _constructors[123] = typeof(generated.TextTransformProperty).GetConstructor(parameterTypes);
        _constructors[124] = typeof(generated.TreatAsWordSpaceProperty).GetConstructor(parameterTypes);
        _constructors[125] = typeof(generated.WordSpacingProperty).GetConstructor(parameterTypes);
        _constructors[126] = typeof(generated.ColorProperty).GetConstructor(parameterTypes);
        _constructors[127] = typeof(generated.ColorProfileNameProperty).GetConstructor(parameterTypes);
        _constructors[128] = typeof(generated.RenderingIntentProperty).GetConstructor(parameterTypes);
        _constructors[129] = typeof(generated.ClearProperty).GetConstructor(parameterTypes);
        _constructors[130] = typeof(generated.FloatProperty).GetConstructor(parameterTypes);
        _constructors[131] = typeof(generated.IntrusionDisplaceProperty).GetConstructor(parameterTypes);
        _constructors[132] = typeof(generated.BreakAfterProperty).GetConstructor(parameterTypes);
        _constructors[133] = typeof(generated.BreakBeforeProperty).GetConstructor(parameterTypes);
        _constructors[134] = typeof(generated.KeepTogetherProperty).GetConstructor(parameterTypes);
        _constructors[135] = typeof(generated.KeepWithNextProperty).GetConstructor(parameterTypes);
        _constructors[136] = typeof(generated.KeepWithPreviousProperty).GetConstructor(parameterTypes);
        _constructors[137] = typeof(generated.OrphansProperty).GetConstructor(parameterTypes);
        _constructors[138] = typeof(generated.WidowsProperty).GetConstructor(parameterTypes);
        _constructors[139] = typeof(generated.ClipProperty).GetConstructor(parameterTypes);
        _constructors[140] = typeof(generated.OverflowProperty).GetConstructor(parameterTypes);
        _constructors[141] = typeof(generated.ReferenceOrientationProperty).GetConstructor(parameterTypes);
        _constructors[142] = typeof(generated.SpanProperty).GetConstructor(parameterTypes);
        _constructors[143] = typeof(generated.LeaderAlignmentProperty).GetConstructor(parameterTypes);
        _constructors[144] = typeof(generated.LeaderPatternProperty).GetConstructor(parameterTypes);
        _constructors[145] = typeof(generated.LeaderPatternWidthProperty).GetConstructor(parameterTypes);
        _constructors[146] = typeof(generated.LeaderLengthProperty).GetConstructor(parameterTypes);
        _constructors[147] = typeof(generated.RuleStyleProperty).GetConstructor(parameterTypes);
        _constructors[148] = typeof(generated.RuleThicknessProperty).GetConstructor(parameterTypes);
        _constructors[149] = typeof(generated.ActiveStateProperty).GetConstructor(parameterTypes);
        _constructors[150] = typeof(generated.AutoRestoreProperty).GetConstructor(parameterTypes);
        _constructors[151] = typeof(generated.CaseNameProperty).GetConstructor(parameterTypes);
        _constructors[152] = typeof(generated.CaseTitleProperty).GetConstructor(parameterTypes);
        _constructors[153] = typeof(generated.DestinationPlacementOffsetProperty).GetConstructor(parameterTypes);
        _constructors[154] = typeof(generated.ExternalDestinationProperty).GetConstructor(parameterTypes);
        _constructors[155] = typeof(generated.InternalDestinationProperty).GetConstructor(parameterTypes);
        _constructors[156] = typeof(generated.IndicateDestinationProperty).GetConstructor(parameterTypes);
        _constructors[157] = typeof(generated.ShowDestinationProperty).GetConstructor(parameterTypes);
        _constructors[158] = typeof(generated.StartingStateProperty).GetConstructor(parameterTypes);
        _constructors[159] = typeof(generated.SwitchToProperty).GetConstructor(parameterTypes);
        _constructors[160] = typeof(generated.TargetPresentationContextProperty).GetConstructor(parameterTypes);
        _constructors[161] = typeof(generated.TargetProcessingContextProperty).GetConstructor(parameterTypes);
        _constructors[162] = typeof(generated.TargetStylesheetProperty).GetConstructor(parameterTypes);
        _constructors[163] = typeof(generated.MarkerClassNameProperty).GetConstructor(parameterTypes);
        _constructors[164] = typeof(generated.RetrieveClassNameProperty).GetConstructor(parameterTypes);
        _constructors[165] = typeof(generated.RetrievePositionProperty).GetConstructor(parameterTypes);
        _constructors[166] = typeof(generated.RetrieveBoundaryProperty).GetConstructor(parameterTypes);
        _constructors[167] = typeof(generated.RetrievePositionWithinTableProperty).GetConstructor(parameterTypes);
        _constructors[168] = typeof(generated.RetrieveBoundaryWithinTableProperty).GetConstructor(parameterTypes);
        _constructors[169] = typeof(generated.FormatProperty).GetConstructor(parameterTypes);
        _constructors[170] = typeof(generated.GroupingSeparatorProperty).GetConstructor(parameterTypes);
        _constructors[171] = typeof(generated.GroupingSizeProperty).GetConstructor(parameterTypes);
        _constructors[172] = typeof(generated.LetterValueProperty).GetConstructor(parameterTypes);
        _constructors[173] = typeof(generated.BlankOrNotBlankProperty).GetConstructor(parameterTypes);
        _constructors[174] = typeof(generated.ColumnCountProperty).GetConstructor(parameterTypes);
        _constructors[175] = typeof(generated.ColumnGapProperty).GetConstructor(parameterTypes);
        _constructors[176] = typeof(generated.ExtentProperty).GetConstructor(parameterTypes);
        _constructors[177] = typeof(generated.DistanceProperty).GetConstructor(parameterTypes);
        _constructors[178] = typeof(generated.FlowNameProperty).GetConstructor(parameterTypes);
        _constructors[179] = typeof(generated.ForcePageCountProperty).GetConstructor(parameterTypes);
        _constructors[180] = typeof(generated.InitialPageNumberProperty).GetConstructor(parameterTypes);
        _constructors[181] = typeof(generated.MasterNameProperty).GetConstructor(parameterTypes);
        _constructors[182] = typeof(generated.MasterReferenceProperty).GetConstructor(parameterTypes);
        _constructors[183] = typeof(generated.MaximumRepeatsProperty).GetConstructor(parameterTypes);
        _constructors[184] = typeof(generated.MediaUsageProperty).GetConstructor(parameterTypes);
        _constructors[185] = typeof(generated.OddOrEvenProperty).GetConstructor(parameterTypes);
        _constructors[186] = typeof(generated.PageHeightProperty).GetConstructor(parameterTypes);
        _constructors[187] = typeof(generated.PagePositionProperty).GetConstructor(parameterTypes);
        _constructors[188] = typeof(generated.PageWidthProperty).GetConstructor(parameterTypes);
        _constructors[189] = typeof(generated.PrecedenceProperty).GetConstructor(parameterTypes);
        _constructors[190] = typeof(generated.RegionNameProperty).GetConstructor(parameterTypes);
        _constructors[191] = typeof(generated.BorderAfterPrecedenceProperty).GetConstructor(parameterTypes);
        _constructors[192] = typeof(generated.BorderBeforePrecedenceProperty).GetConstructor(parameterTypes);
        _constructors[193] = typeof(generated.BorderCollapseProperty).GetConstructor(parameterTypes);
        _constructors[194] = typeof(generated.BorderEndPrecedenceProperty).GetConstructor(parameterTypes);
        _constructors[195] = typeof(generated.BorderSeparationProperty).GetConstructor(parameterTypes);
        _constructors[196] = typeof(generated.BorderStartPrecedenceProperty).GetConstructor(parameterTypes);
        _constructors[197] = typeof(generated.CaptionSideProperty).GetConstructor(parameterTypes);
        _constructors[198] = typeof(generated.ColumnNumberProperty).GetConstructor(parameterTypes);
        _constructors[199] = typeof(generated.ColumnWidthProperty).GetConstructor(parameterTypes);
        _constructors[200] = typeof(generated.EmptyCellsProperty).GetConstructor(parameterTypes);
        _constructors[201] = typeof(generated.EndsRowProperty).GetConstructor(parameterTypes);
        _constructors[202] = typeof(generated.NumberColumnsRepeatedProperty).GetConstructor(parameterTypes);
        _constructors[203] = typeof(generated.NumberColumnsSpannedProperty).GetConstructor(parameterTypes);
        _constructors[204] = typeof(generated.StartsRowProperty).GetConstructor(parameterTypes);
        _constructors[205] = typeof(generated.NumberRowsSpannedProperty).GetConstructor(parameterTypes);
        _constructors[206] = typeof(generated.TableLayoutProperty).GetConstructor(parameterTypes);
        _constructors[207] = typeof(generated.TableOmitFooterAtBreakProperty).GetConstructor(parameterTypes);
        _constructors[208] = typeof(generated.TableOmitHeaderAtBreakProperty).GetConstructor(parameterTypes);
        _constructors[209] = typeof(generated.DirectionProperty).GetConstructor(parameterTypes);
        _constructors[210] = typeof(generated.GlyphOrientationHorizontalProperty).GetConstructor(parameterTypes);
        _constructors[211] = typeof(generated.GlyphOrientationVerticalProperty).GetConstructor(parameterTypes);
        _constructors[212] = typeof(generated.TextAltitudeProperty).GetConstructor(parameterTypes);
        _constructors[213] = typeof(generated.TextDepthProperty).GetConstructor(parameterTypes);
        _constructors[214] = typeof(generated.UnicodeBidiProperty).GetConstructor(parameterTypes);
        _constructors[215] = typeof(generated.WritingModeProperty).GetConstructor(parameterTypes);
        _constructors[216] = typeof(generated.ContentTypeProperty).GetConstructor(parameterTypes);
        _constructors[217] = typeof(generated.IdProperty).GetConstructor(parameterTypes);
        _constructors[218] = typeof(generated.ProvisionalLabelSeparationProperty).GetConstructor(parameterTypes);
        _constructors[219] = typeof(generated.ProvisionalDistanceBetweenStartsProperty).GetConstructor(parameterTypes);
        _constructors[220] = typeof(generated.RefIdProperty).GetConstructor(parameterTypes);
        _constructors[221] = typeof(generated.ScoreSpacesProperty).GetConstructor(parameterTypes);
        _constructors[222] = typeof(generated.SrcProperty).GetConstructor(parameterTypes);
        _constructors[223] = typeof(generated.VisibilityProperty).GetConstructor(parameterTypes);
        _constructors[224] = typeof(generated.ZIndexProperty).GetConstructor(parameterTypes);
        _constructors[225] = typeof(generated.IndexClassProperty).GetConstructor(parameterTypes);
        _constructors[226] = typeof(generated.IndexKeyProperty).GetConstructor(parameterTypes);
        _constructors[227] = typeof(generated.RefIndexKeyProperty).GetConstructor(parameterTypes);
        _constructors[228] = typeof(generated.PageNumberTreatmentProperty).GetConstructor(parameterTypes);
        _constructors[229] = typeof(generated.MergePagesAcrossIndexKeyReferencesProperty).GetConstructor(parameterTypes);
        _constructors[230] = typeof(generated.MergeSequentialPageNumbersProperty).GetConstructor(parameterTypes);
        _constructors[231] = typeof(generated.MergeRangesAcrossIndexKeyReferencesProperty).GetConstructor(parameterTypes);
        // After 231 the pass resumes at 254, which matches the gap in the name registration. Slots
        // 232 to 253 stay null.
        _constructors[254] = typeof(generated.SpaceMinimumProperty).GetConstructor(parameterTypes);
        _constructors[255] = typeof(generated.SpaceMaximumProperty).GetConstructor(parameterTypes);
        _constructors[256] = typeof(generated.SpaceOptimumProperty).GetConstructor(parameterTypes);
        _constructors[257] = typeof(generated.SpaceRetainProperty).GetConstructor(parameterTypes);
        _constructors[258] = typeof(generated.SpacePrecedenceProperty).GetConstructor(parameterTypes);
        _constructors[259] = typeof(generated.LengthConditionalConditionalityProperty).GetConstructor(parameterTypes);
        _constructors[260] = typeof(generated.InlineProgressionDirectionProperty).GetConstructor(parameterTypes);
        _constructors[261] = typeof(generated.BlockProgressionDirectionProperty).GetConstructor(parameterTypes);
        // Only this entry takes its type from the special namespace. Its constructor is recorded
        // here, even though populateSharedProperties never requests a shared instance for id 262.
        _constructors[262] = typeof(special.HyperlinknumberProperty).GetConstructor(parameterTypes);
        _constructors[263] = typeof(generated.SubjectProperty).GetConstructor(parameterTypes);
        _constructors[264] = typeof(generated.AuthorProperty).GetConstructor(parameterTypes);
        _constructors[265] = typeof(generated.KeywordsProperty).GetConstructor(parameterTypes);
        _constructors[266] = typeof(generated.TitleProperty).GetConstructor(parameterTypes);
        _constructors[267] = typeof(generated.CreatorProperty).GetConstructor(parameterTypes);
        _constructors[268] = typeof(generated.PageModeProperty).GetConstructor(parameterTypes);
        _constructors[269] = typeof(generated.PrintScalingProperty).GetConstructor(parameterTypes);
        _constructors[270] = typeof(generated.DpiProperty).GetConstructor(parameterTypes);
        _constructors[271] = typeof(generated.DescriptionProperty).GetConstructor(parameterTypes);
        _constructors[272] = typeof(generated.MimeTypeProperty).GetConstructor(parameterTypes);
        _constructors[273] = typeof(generated.OpenProperty).GetConstructor(parameterTypes);
        _constructors[274] = typeof(generated.KernProperty).GetConstructor(parameterTypes);
        _constructors[275] = typeof(generated.CounterNameProperty).GetConstructor(parameterTypes);
        _constructors[276] = typeof(generated.CounterPostIncrementProperty).GetConstructor(parameterTypes);
        _constructors[277] = typeof(generated.CounterPreIncrementProperty).GetConstructor(parameterTypes);
        _constructors[278] = typeof(generated.CounterInitialValueProperty).GetConstructor(parameterTypes);
        // After 278 the pass resumes at 290, so ids 279 to 289 have names but no constructor.
        _constructors[290] = typeof(generated.RangeMinimumProperty).GetConstructor(parameterTypes);
        _constructors[291] = typeof(generated.RangeMaximumProperty).GetConstructor(parameterTypes);
        _constructors[292] = typeof(generated.RangeOptimumProperty).GetConstructor(parameterTypes);
        _constructors[293] = typeof(generated.BsepBlockProgressionDirectionProperty).GetConstructor(parameterTypes);
        _constructors[294] = typeof(generated.BsepInlineProgressionDirectionProperty).GetConstructor(parameterTypes);
        _constructors[295] = typeof(generated.IbexWarningOnOverflowProperty).GetConstructor(parameterTypes);
        _constructors[296] = typeof(generated.FlowMapNameProperty).GetConstructor(parameterTypes);
        _constructors[297] = typeof(generated.FlowNameReferenceProperty).GetConstructor(parameterTypes);
        _constructors[298] = typeof(generated.FlowMapReferenceProperty).GetConstructor(parameterTypes);
        _constructors[299] = typeof(generated.RegionNameReferenceProperty).GetConstructor(parameterTypes);
        // The class names for the colon-prefixed ids use an underscore where the registered name
        // has a colon. Name and class are linked only by the shared index.
        _constructors[300] = typeof(generated.Ibex_bleedTopWidthProperty).GetConstructor(parameterTypes);
        _constructors[301] = typeof(generated.Ibex_bleedLeftWidthProperty).GetConstructor(parameterTypes);
        _constructors[302] = typeof(generated.Ibex_bleedBottomWidthProperty).GetConstructor(parameterTypes);
        _constructors[303] = typeof(generated.Ibex_bleedRightWidthProperty).GetConstructor(parameterTypes);
        // Index 304 is skipped, just as in the name registration.
        _constructors[305] = typeof(generated.Ibex_trimTopWidthProperty).GetConstructor(parameterTypes);
        _constructors[306] = typeof(generated.Ibex_trimLeftWidthProperty).GetConstructor(parameterTypes);
        _constructors[307] = typeof(generated.Ibex_trimBottomWidthProperty).GetConstructor(parameterTypes);
        _constructors[308] = typeof(generated.Ibex_trimRightWidthProperty).GetConstructor(parameterTypes);
        // Index 309 is skipped here as well.
        _constructors[310] = typeof(generated.Ibex_overprintStrokingProperty).GetConstructor(parameterTypes);
        _constructors[311] = typeof(generated.Ibex_overprintNonstrokingProperty).GetConstructor(parameterTypes);
        _constructors[312] = typeof(generated.Ibex_overprintModeProperty).GetConstructor(parameterTypes);
        _constructors[313] = typeof(generated.Ibex_radiusTopLeftProperty).GetConstructor(parameterTypes);
        _constructors[314] = typeof(generated.Ibex_radiusTopRightProperty).GetConstructor(parameterTypes);
        _constructors[315] = typeof(generated.Ibex_radiusBottomLeftProperty).GetConstructor(parameterTypes);
        _constructors[316] = typeof(generated.Ibex_radiusBottomRightProperty).GetConstructor(parameterTypes);
        _constructors[317] = typeof(generated.Ibex_keepWithBodyProperty).GetConstructor(parameterTypes);
        _constructors[318] = typeof(generated.ChangeBarClassProperty).GetConstructor(parameterTypes);
        _constructors[319] = typeof(generated.ChangeBarColorProperty).GetConstructor(parameterTypes);
        _constructors[320] = typeof(generated.ChangeBarOffsetProperty).GetConstructor(parameterTypes);
        _constructors[321] = typeof(generated.ChangeBarPlacementProperty).GetConstructor(parameterTypes);
        _constructors[322] = typeof(generated.ChangeBarStyleProperty).GetConstructor(parameterTypes);
        _constructors[323] = typeof(generated.ChangeBarWidthProperty).GetConstructor(parameterTypes);
        _constructors[324] = typeof(generated.XmpUpdateCreationDateProperty).GetConstructor(parameterTypes);
        _constructors[325] = typeof(generated.XmpUpdateModificationDateProperty).GetConstructor(parameterTypes);
        _constructors[326] = typeof(generated.XmpUpdateProducerProperty).GetConstructor(parameterTypes);
        _constructors[327] = typeof(generated.HideToolbarProperty).GetConstructor(parameterTypes);
        _constructors[328] = typeof(generated.HideMenubarProperty).GetConstructor(parameterTypes);
        _constructors[329] = typeof(generated.HideWindowUiProperty).GetConstructor(parameterTypes);
        _constructors[330] = typeof(generated.FitWindowProperty).GetConstructor(parameterTypes);
        _constructors[331] = typeof(generated.CenterWindowProperty).GetConstructor(parameterTypes);
        _constructors[332] = typeof(generated.DisplayDocTitleProperty).GetConstructor(parameterTypes);
        _constructors[333] = typeof(generated.SubsampleThresholdProperty).GetConstructor(parameterTypes);
        _constructors[334] = typeof(generated.SubsampleSampleSizeProperty).GetConstructor(parameterTypes);
        _constructors[335] = typeof(generated.NameProperty).GetConstructor(parameterTypes);
        _constructors[336] = typeof(generated.ValueProperty).GetConstructor(parameterTypes);
        _constructors[337] = typeof(generated.BorderTypeProperty).GetConstructor(parameterTypes);
        _constructors[338] = typeof(generated.MarginaliaDestinationAreaProperty).GetConstructor(parameterTypes);
        // Index 339 is skipped, so the last run covers 340 to 344.
        _constructors[340] = typeof(generated.BorderBeforeBreakProperty).GetConstructor(parameterTypes);
        _constructors[341] = typeof(generated.BorderAfterBreakProperty).GetConstructor(parameterTypes);
        _constructors[342] = typeof(generated.BorderStartBreakProperty).GetConstructor(parameterTypes);
        _constructors[343] = typeof(generated.BorderEndBreakProperty).GetConstructor(parameterTypes);
        // This entry sits at the last index of the 345-slot array. An assignment at index 345 or
        // higher inside this try block would throw IndexOutOfRangeException, and the empty catch
        // would swallow it. The failure would show only as null slots from that statement onward.
        _constructors[344] = typeof(generated.IbexOverflowNormalizeRefProperty).GetConstructor(parameterTypes);
      
      } catch (Exception) {
      }
    }
    
    /// <summary>
    /// Fills _sharedProperties by calling makeSingleSharedInstance once for each id in the listed
    /// ranges and marking each non-null result read-only. It must run after construction, once the
    /// tables and _constructors are set. It does not check whether it has already run, so a second
    /// call invokes the override again and overwrites every slot it covers. Ids it skips, such as
    /// 262 and 279 to 289, keep whatever their slots already hold. No try block surrounds the
    /// calls, so an exception from the override stops the method partway and leaves later slots
    /// untouched.
    /// </summary>
    public void populateSharedProperties() {
      // Each step stores the override's result before testing it, so a null result still
      // overwrites the slot with null. The read-only call is then made on the stored reference,
      // which means the object in the table and the object marked are the same.
      _sharedProperties[1] = makeSingleSharedInstance(1);
      // The null test lets the override decline an id. Without it, a null return would throw
      // NullReferenceException on setReadOnly and abort every id after it.
      if (_sharedProperties[1] != null) {
        // The read-only call follows creation immediately. By the time populateSharedProperties
        // returns, every non-null slot it filled has been marked.
        _sharedProperties[1].setReadOnly(true);
      }
      _sharedProperties[2] = makeSingleSharedInstance(2);
      if (_sharedProperties[2] != null) {
        _sharedProperties[2].setReadOnly(true);
      }
      // Ids 3 to 7 are shared and cached in the constructor's tables. They are requested exactly
      // like ids 1 and 2, which are not shared.
      _sharedProperties[3] = makeSingleSharedInstance(3);
      if (_sharedProperties[3] != null) {
        _sharedProperties[3].setReadOnly(true);
      }
      _sharedProperties[4] = makeSingleSharedInstance(4);
      if (_sharedProperties[4] != null) {
        _sharedProperties[4].setReadOnly(true);
      }
      _sharedProperties[5] = makeSingleSharedInstance(5);
      if (_sharedProperties[5] != null) {
        _sharedProperties[5].setReadOnly(true);
      }
      _sharedProperties[6] = makeSingleSharedInstance(6);
      if (_sharedProperties[6] != null) {
        _sharedProperties[6].setReadOnly(true);
      }
      _sharedProperties[7] = makeSingleSharedInstance(7);
      if (_sharedProperties[7] != null) {
        _sharedProperties[7].setReadOnly(true);
      }
      // Ids 8 to 25 are requested here even though none of them is flagged shared, because the
      // method works through its fixed id list without reading the shared array.
      _sharedProperties[8] = makeSingleSharedInstance(8);
      if (_sharedProperties[8] != null) {
        _sharedProperties[8].setReadOnly(true);
      }
      _sharedProperties[9] = makeSingleSharedInstance(9);
      if (_sharedProperties[9] != null) {
        _sharedProperties[9].setReadOnly(true);
      }
      _sharedProperties[10] = makeSingleSharedInstance(10);
      if (_sharedProperties[10] != null) {
        _sharedProperties[10].setReadOnly(true);
      }
      _sharedProperties[11] = makeSingleSharedInstance(11);
      if (_sharedProperties[11] != null) {
        _sharedProperties[11].setReadOnly(true);
      }
      _sharedProperties[12] = makeSingleSharedInstance(12);
      if (_sharedProperties[12] != null) {
        _sharedProperties[12].setReadOnly(true);
      }
      _sharedProperties[13] = makeSingleSharedInstance(13);
      if (_sharedProperties[13] != null) {
        _sharedProperties[13].setReadOnly(true);
      }
      _sharedProperties[14] = makeSingleSharedInstance(14);
      if (_sharedProperties[14] != null) {
        _sharedProperties[14].setReadOnly(true);
      }
      _sharedProperties[15] = makeSingleSharedInstance(15);
      if (_sharedProperties[15] != null) {
        _sharedProperties[15].setReadOnly(true);
      }
      _sharedProperties[16] = makeSingleSharedInstance(16);
      if (_sharedProperties[16] != null) {
        _sharedProperties[16].setReadOnly(true);
      }
      _sharedProperties[17] = makeSingleSharedInstance(17);
      if (_sharedProperties[17] != null) {
        _sharedProperties[17].setReadOnly(true);
      }
      _sharedProperties[18] = makeSingleSharedInstance(18);
      if (_sharedProperties[18] != null) {
        _sharedProperties[18].setReadOnly(true);
      }
      _sharedProperties[19] = makeSingleSharedInstance(19);
      if (_sharedProperties[19] != null) {
        _sharedProperties[19].setReadOnly(true);
      }
      _sharedProperties[20] = makeSingleSharedInstance(20);
      if (_sharedProperties[20] != null) {
        _sharedProperties[20].setReadOnly(true);
      }
      _sharedProperties[21] = makeSingleSharedInstance(21);
      if (_sharedProperties[21] != null) {
        _sharedProperties[21].setReadOnly(true);
      }
      _sharedProperties[22] = makeSingleSharedInstance(22);
      if (_sharedProperties[22] != null) {
        _sharedProperties[22].setReadOnly(true);
      }
      _sharedProperties[23] = makeSingleSharedInstance(23);
      if (_sharedProperties[23] != null) {
        _sharedProperties[23].setReadOnly(true);
      }
      _sharedProperties[24] = makeSingleSharedInstance(24);
      if (_sharedProperties[24] != null) {
        _sharedProperties[24].setReadOnly(true);
      }
      _sharedProperties[25] = makeSingleSharedInstance(25);
      if (_sharedProperties[25] != null) {
        _sharedProperties[25].setReadOnly(true);
      }
      _sharedProperties[26] = makeSingleSharedInstance(26);
      if (_sharedProperties[26] != null) {
        _sharedProperties[26].setReadOnly(true);
      }
      _sharedProperties[27] = makeSingleSharedInstance(27);
      if (_sharedProperties[27] != null) {
        _sharedProperties[27].setReadOnly(true);
      }
      _sharedProperties[28] = makeSingleSharedInstance(28);
      if (_sharedProperties[28] != null) {
        _sharedProperties[28].setReadOnly(true);
      }
      _sharedProperties[29] = makeSingleSharedInstance(29);
      if (_sharedProperties[29] != null) {
        _sharedProperties[29].setReadOnly(true);
      }
      _sharedProperties[30] = makeSingleSharedInstance(30);
      if (_sharedProperties[30] != null) {
        _sharedProperties[30].setReadOnly(true);
      }
      _sharedProperties[31] = makeSingleSharedInstance(31);
      if (_sharedProperties[31] != null) {
        _sharedProperties[31].setReadOnly(true);
      }
      // Relative ids such as 32 get their own request. The method does not redirect them through
      // lrtb or rltb to the absolute id, so a relative id and its mapped target, for example 32
      // and 44, occupy separate slots.
      _sharedProperties[32] = makeSingleSharedInstance(32);
      if (_sharedProperties[32] != null) {
        _sharedProperties[32].setReadOnly(true);
      }
      _sharedProperties[33] = makeSingleSharedInstance(33);
      if (_sharedProperties[33] != null) {
        _sharedProperties[33].setReadOnly(true);
      }
      _sharedProperties[34] = makeSingleSharedInstance(34);
      if (_sharedProperties[34] != null) {
        _sharedProperties[34].setReadOnly(true);
      }
      _sharedProperties[35] = makeSingleSharedInstance(35);
      if (_sharedProperties[35] != null) {
        _sharedProperties[35].setReadOnly(true);
      }
      _sharedProperties[36] = makeSingleSharedInstance(36);
      if (_sharedProperties[36] != null) {
        _sharedProperties[36].setReadOnly(true);
      }
      _sharedProperties[37] = makeSingleSharedInstance(37);
      if (_sharedProperties[37] != null) {
        _sharedProperties[37].setReadOnly(true);
      }
      _sharedProperties[38] = makeSingleSharedInstance(38);
      if (_sharedProperties[38] != null) {
        _sharedProperties[38].setReadOnly(true);
      }
      _sharedProperties[39] = makeSingleSharedInstance(39);
      if (_sharedProperties[39] != null) {
        _sharedProperties[39].setReadOnly(true);
      }
      _sharedProperties[40] = makeSingleSharedInstance(40);
      if (_sharedProperties[40] != null) {
        _sharedProperties[40].setReadOnly(true);
      }
      _sharedProperties[41] = makeSingleSharedInstance(41);
      if (_sharedProperties[41] != null) {
        _sharedProperties[41].setReadOnly(true);
      }
      _sharedProperties[42] = makeSingleSharedInstance(42);
      if (_sharedProperties[42] != null) {
        _sharedProperties[42].setReadOnly(true);
      }
      _sharedProperties[43] = makeSingleSharedInstance(43);
      if (_sharedProperties[43] != null) {
        _sharedProperties[43].setReadOnly(true);
      }
      // Id 44 is the lrtb and rltb target of id 32. Its slot is filled independently here, and
      // nothing links the two instances in this table.
      _sharedProperties[44] = makeSingleSharedInstance(44);
      if (_sharedProperties[44] != null) {
        _sharedProperties[44].setReadOnly(true);
      }
      _sharedProperties[45] = makeSingleSharedInstance(45);
      if (_sharedProperties[45] != null) {
        _sharedProperties[45].setReadOnly(true);
      }
      _sharedProperties[46] = makeSingleSharedInstance(46);
      if (_sharedProperties[46] != null) {
        _sharedProperties[46].setReadOnly(true);
      }
      _sharedProperties[47] = makeSingleSharedInstance(47);
      if (_sharedProperties[47] != null) {
        _sharedProperties[47].setReadOnly(true);
      }
      _sharedProperties[48] = makeSingleSharedInstance(48);
      if (_sharedProperties[48] != null) {
        _sharedProperties[48].setReadOnly(true);
      }
      _sharedProperties[49] = makeSingleSharedInstance(49);
      if (_sharedProperties[49] != null) {
        _sharedProperties[49].setReadOnly(true);
      }
      _sharedProperties[50] = makeSingleSharedInstance(50);
      if (_sharedProperties[50] != null) {
        _sharedProperties[50].setReadOnly(true);
      }
      _sharedProperties[51] = makeSingleSharedInstance(51);
      if (_sharedProperties[51] != null) {
        _sharedProperties[51].setReadOnly(true);
      }
      _sharedProperties[52] = makeSingleSharedInstance(52);
      if (_sharedProperties[52] != null) {
        _sharedProperties[52].setReadOnly(true);
      }
      _sharedProperties[53] = makeSingleSharedInstance(53);
      if (_sharedProperties[53] != null) {
        _sharedProperties[53].setReadOnly(true);
      }
      _sharedProperties[54] = makeSingleSharedInstance(54);
      if (_sharedProperties[54] != null) {
        _sharedProperties[54].setReadOnly(true);
      }
      _sharedProperties[55] = makeSingleSharedInstance(55);
      if (_sharedProperties[55] != null) {
        _sharedProperties[55].setReadOnly(true);
      }
      _sharedProperties[56] = makeSingleSharedInstance(56);
      if (_sharedProperties[56] != null) {
        _sharedProperties[56].setReadOnly(true);
      }
      _sharedProperties[57] = makeSingleSharedInstance(57);
      if (_sharedProperties[57] != null) {
        _sharedProperties[57].setReadOnly(true);
      }
      _sharedProperties[58] = makeSingleSharedInstance(58);
      if (_sharedProperties[58] != null) {
        _sharedProperties[58].setReadOnly(true);
      }
      _sharedProperties[59] = makeSingleSharedInstance(59);
      if (_sharedProperties[59] != null) {
        _sharedProperties[59].setReadOnly(true);
      }
      _sharedProperties[60] = makeSingleSharedInstance(60);
      if (_sharedProperties[60] != null) {
        _sharedProperties[60].setReadOnly(true);
      }
      _sharedProperties[61] = makeSingleSharedInstance(61);
      if (_sharedProperties[61] != null) {
        _sharedProperties[61].setReadOnly(true);
      }
      _sharedProperties[62] = makeSingleSharedInstance(62);
      if (_sharedProperties[62] != null) {
        _sharedProperties[62].setReadOnly(true);
      }
      _sharedProperties[63] = makeSingleSharedInstance(63);
      if (_sharedProperties[63] != null) {
        _sharedProperties[63].setReadOnly(true);
      }
      // Ids 64 to 72 are requested in order. The font ids 68 and 69, which are not inherited, are
      // handled exactly like the inherited ones around them.
      _sharedProperties[64] = makeSingleSharedInstance(64);
      if (_sharedProperties[64] != null) {
        _sharedProperties[64].setReadOnly(true);
      }
      _sharedProperties[65] = makeSingleSharedInstance(65);
      if (_sharedProperties[65] != null) {
        _sharedProperties[65].setReadOnly(true);
      }
      // font-size 66 is cached but not shared, and it is still requested. Whatever the override
      // returns is stored and marked the same way as for shared ids.
      _sharedProperties[66] = makeSingleSharedInstance(66);
      if (_sharedProperties[66] != null) {
        _sharedProperties[66].setReadOnly(true);
      }
      _sharedProperties[67] = makeSingleSharedInstance(67);
      if (_sharedProperties[67] != null) {
        _sharedProperties[67].setReadOnly(true);
      }
      _sharedProperties[68] = makeSingleSharedInstance(68);
      if (_sharedProperties[68] != null) {
        _sharedProperties[68].setReadOnly(true);
      }
      _sharedProperties[69] = makeSingleSharedInstance(69);
      if (_sharedProperties[69] != null) {
        _sharedProperties[69].setReadOnly(true);
      }
      _sharedProperties[70] = makeSingleSharedInstance(70);
      if (_sharedProperties[70] != null) {
        _sharedProperties[70].setReadOnly(true);
      }
      _sharedProperties[71] = makeSingleSharedInstance(71);
      if (_sharedProperties[71] != null) {
        _sharedProperties[71].setReadOnly(true);
      }
      _sharedProperties[72] = makeSingleSharedInstance(72);
      if (_sharedProperties[72] != null) {
        _sharedProperties[72].setReadOnly(true);
      }
      _sharedProperties[73] = makeSingleSharedInstance(73);
      if (_sharedProperties[73] != null) {
        _sharedProperties[73].setReadOnly(true);
      }
      _sharedProperties[74] = makeSingleSharedInstance(74);
      if (_sharedProperties[74] != null) {
        _sharedProperties[74].setReadOnly(true);
      }
      _sharedProperties[75] = makeSingleSharedInstance(75);
      if (_sharedProperties[75] != null) {
        _sharedProperties[75].setReadOnly(true);
      }
      _sharedProperties[76] = makeSingleSharedInstance(76);
      if (_sharedProperties[76] != null) {
        _sharedProperties[76].setReadOnly(true);
      }
      _sharedProperties[77] = makeSingleSharedInstance(77);
      if (_sharedProperties[77] != null) {
        _sharedProperties[77].setReadOnly(true);
      }
      _sharedProperties[78] = makeSingleSharedInstance(78);
      if (_sharedProperties[78] != null) {
        _sharedProperties[78].setReadOnly(true);
      }
      _sharedProperties[79] = makeSingleSharedInstance(79);
      if (_sharedProperties[79] != null) {
        _sharedProperties[79].setReadOnly(true);
      }
      _sharedProperties[80] = makeSingleSharedInstance(80);
      if (_sharedProperties[80] != null) {
        _sharedProperties[80].setReadOnly(true);
      }
      _sharedProperties[81] = makeSingleSharedInstance(81);
      if (_sharedProperties[81] != null) {
        _sharedProperties[81].setReadOnly(true);
      }
      _sharedProperties[82] = makeSingleSharedInstance(82);
      if (_sharedProperties[82] != null) {
        _sharedProperties[82].setReadOnly(true);
      }
      _sharedProperties[83] = makeSingleSharedInstance(83);
      if (_sharedProperties[83] != null) {
        _sharedProperties[83].setReadOnly(true);
      }
      _sharedProperties[84] = makeSingleSharedInstance(84);
      if (_sharedProperties[84] != null) {
        _sharedProperties[84].setReadOnly(true);
      }
      _sharedProperties[85] = makeSingleSharedInstance(85);
      if (_sharedProperties[85] != null) {
        _sharedProperties[85].setReadOnly(true);
      }
      _sharedProperties[86] = makeSingleSharedInstance(86);
      if (_sharedProperties[86] != null) {
        _sharedProperties[86].setReadOnly(true);
      }
      _sharedProperties[87] = makeSingleSharedInstance(87);
      if (_sharedProperties[87] != null) {
        _sharedProperties[87].setReadOnly(true);
      }
      _sharedProperties[88] = makeSingleSharedInstance(88);
      if (_sharedProperties[88] != null) {
        _sharedProperties[88].setReadOnly(true);
      }
      _sharedProperties[89] = makeSingleSharedInstance(89);
      if (_sharedProperties[89] != null) {
        _sharedProperties[89].setReadOnly(true);
      }
      _sharedProperties[90] = makeSingleSharedInstance(90);
      if (_sharedProperties[90] != null) {
        _sharedProperties[90].setReadOnly(true);
      }
      _sharedProperties[91] = makeSingleSharedInstance(91);
      if (_sharedProperties[91] != null) {
        _sharedProperties[91].setReadOnly(true);
      }
      _sharedProperties[92] = makeSingleSharedInstance(92);
      if (_sharedProperties[92] != null) {
        _sharedProperties[92].setReadOnly(true);
      }
      _sharedProperties[93] = makeSingleSharedInstance(93);
      if (_sharedProperties[93] != null) {
        _sharedProperties[93].setReadOnly(true);
      }
      _sharedProperties[94] = makeSingleSharedInstance(94);
      if (_sharedProperties[94] != null) {
        _sharedProperties[94].setReadOnly(true);
      }
      _sharedProperties[95] = makeSingleSharedInstance(95);
      if (_sharedProperties[95] != null) {
        _sharedProperties[95].setReadOnly(true);
      }
      _sharedProperties[96] = makeSingleSharedInstance(96);
      if (_sharedProperties[96] != null) {
        _sharedProperties[96].setReadOnly(true);
      }
      _sharedProperties[97] = makeSingleSharedInstance(97);
      if (_sharedProperties[97] != null) {
        _sharedProperties[97].setReadOnly(true);
      }
      _sharedProperties[98] = makeSingleSharedInstance(98);
      if (_sharedProperties[98] != null) {
        _sharedProperties[98].setReadOnly(true);
      }
      _sharedProperties[99] = makeSingleSharedInstance(99);
      if (_sharedProperties[99] != null) {
        _sharedProperties[99].setReadOnly(true);
      }
      _sharedProperties[100] = makeSingleSharedInstance(100);
      if (_sharedProperties[100] != null) {
        _sharedProperties[100].setReadOnly(true);
      }
      _sharedProperties[101] = makeSingleSharedInstance(101);
      if (_sharedProperties[101] != null) {
        _sharedProperties[101].setReadOnly(true);
      }
      _sharedProperties[102] = makeSingleSharedInstance(102);
      if (_sharedProperties[102] != null) {
        _sharedProperties[102].setReadOnly(true);
      }
      _sharedProperties[103] = makeSingleSharedInstance(103);
      if (_sharedProperties[103] != null) {
        _sharedProperties[103].setReadOnly(true);
      }
      _sharedProperties[104] = makeSingleSharedInstance(104);
      if (_sharedProperties[104] != null) {
        _sharedProperties[104].setReadOnly(true);
      }
      _sharedProperties[105] = makeSingleSharedInstance(105);
      if (_sharedProperties[105] != null) {
        _sharedProperties[105].setReadOnly(true);
      }
      _sharedProperties[106] = makeSingleSharedInstance(106);
      if (_sharedProperties[106] != null) {
        _sharedProperties[106].setReadOnly(true);
      }
      _sharedProperties[107] = makeSingleSharedInstance(107);
      if (_sharedProperties[107] != null) {
        _sharedProperties[107].setReadOnly(true);
      }
      _sharedProperties[108] = makeSingleSharedInstance(108);
      if (_sharedProperties[108] != null) {
        _sharedProperties[108].setReadOnly(true);
      }
      _sharedProperties[109] = makeSingleSharedInstance(109);
      if (_sharedProperties[109] != null) {
        _sharedProperties[109].setReadOnly(true);
      }
      _sharedProperties[110] = makeSingleSharedInstance(110);
      if (_sharedProperties[110] != null) {
        _sharedProperties[110].setReadOnly(true);
      }
      _sharedProperties[111] = makeSingleSharedInstance(111);
      if (_sharedProperties[111] != null) {
        _sharedProperties[111].setReadOnly(true);
      }
      _sharedProperties[112] = makeSingleSharedInstance(112);
      if (_sharedProperties[112] != null) {
        _sharedProperties[112].setReadOnly(true);
      }
      _sharedProperties[113] = makeSingleSharedInstance(113);
      if (_sharedProperties[113] != null) {
        _sharedProperties[113].setReadOnly(true);
      }
      _sharedProperties[114] = makeSingleSharedInstance(114);
      if (_sharedProperties[114] != null) {
        _sharedProperties[114].setReadOnly(true);
      }
      _sharedProperties[115] = makeSingleSharedInstance(115);
      if (_sharedProperties[115] != null) {
        _sharedProperties[115].setReadOnly(true);
      }
      _sharedProperties[116] = makeSingleSharedInstance(116);
      if (_sharedProperties[116] != null) {
        _sharedProperties[116].setReadOnly(true);
      }
      _sharedProperties[117] = makeSingleSharedInstance(117);
      if (_sharedProperties[117] != null) {
        _sharedProperties[117].setReadOnly(true);
      }
      _sharedProperties[118] = makeSingleSharedInstance(118);
      if (_sharedProperties[118] != null) {
        _sharedProperties[118].setReadOnly(true);
      }
      _sharedProperties[119] = makeSingleSharedInstance(119);
      if (_sharedProperties[119] != null) {
        _sharedProperties[119].setReadOnly(true);
      }
      _sharedProperties[120] = makeSingleSharedInstance(120);
      if (_sharedProperties[120] != null) {
        _sharedProperties[120].setReadOnly(true);
      }
      _sharedProperties[121] = makeSingleSharedInstance(121);
      if (_sharedProperties[121] != null) {
        _sharedProperties[121].setReadOnly(true);
      }
      _sharedProperties[122] = makeSingleSharedInstance(122);
      if (_sharedProperties[122] != null) {
        _sharedProperties[122].setReadOnly(true);
      }
      _sharedProperties[123] = makeSingleSharedInstance(123);
      if (_sharedProperties[123] != null) {
        _sharedProperties[123].setReadOnly(true);
      }
      _sharedProperties[124] = makeSingleSharedInstance(124);
      if (_sharedProperties[124] != null) {
        _sharedProperties[124].setReadOnly(true);
      }
      _sharedProperties[125] = makeSingleSharedInstance(125);
      if (_sharedProperties[125] != null) {
        _sharedProperties[125].setReadOnly(true);
      }
      // color 126 is inherited and cached but not shared. Its request is identical in form to
      // every other id's, so any different treatment must come from the override.
      _sharedProperties[126] = makeSingleSharedInstance(126);
      if (_sharedProperties[126] != null) {
        _sharedProperties[126].setReadOnly(true);
      }
      _sharedProperties[127] = makeSingleSharedInstance(127);
      if (_sharedProperties[127] != null) {
        _sharedProperties[127].setReadOnly(true);
      }
      _sharedProperties[128] = makeSingleSharedInstance(128);
      if (_sharedProperties[128] != null) {
        _sharedProperties[128].setReadOnly(true);
      }
      _sharedProperties[129] = makeSingleSharedInstance(129);
      if (_sharedProperties[129] != null) {
        _sharedProperties[129].setReadOnly(true);
      }
      _sharedProperties[130] = makeSingleSharedInstance(130);
      if (_sharedProperties[130] != null) {
        _sharedProperties[130].setReadOnly(true);
      }
      _sharedProperties[131] = makeSingleSharedInstance(131);
      if (_sharedProperties[131] != null) {
        _sharedProperties[131].setReadOnly(true);
      }
      _sharedProperties[132] = makeSingleSharedInstance(132);
      if (_sharedProperties[132] != null) {
        _sharedProperties[132].setReadOnly(true);
      }
      _sharedProperties[133] = makeSingleSharedInstance(133);
      if (_sharedProperties[133] != null) {
        _sharedProperties[133].setReadOnly(true);
      }
      _sharedProperties[134] = makeSingleSharedInstance(134);
      if (_sharedProperties[134] != null) {
        _sharedProperties[134].setReadOnly(true);
      }
      _sharedProperties[135] = makeSingleSharedInstance(135);
      if (_sharedProperties[135] != null) {
        _sharedProperties[135].setReadOnly(true);
      }
      _sharedProperties[136] = makeSingleSharedInstance(136);
      if (_sharedProperties[136] != null) {
        _sharedProperties[136].setReadOnly(true);
      }
      _sharedProperties[137] = makeSingleSharedInstance(137);
      if (_sharedProperties[137] != null) {
        _sharedProperties[137].setReadOnly(true);
      }
      _sharedProperties[138] = makeSingleSharedInstance(138);
      if (_sharedProperties[138] != null) {
        _sharedProperties[138].setReadOnly(true);
      }
      _sharedProperties[139] = makeSingleSharedInstance(139);
      if (_sharedProperties[139] != null) {
        _sharedProperties[139].setReadOnly(true);
      }
      _sharedProperties[140] = makeSingleSharedInstance(140);
      if (_sharedProperties[140] != null) {
        _sharedProperties[140].setReadOnly(true);
      }
      _sharedProperties[141] = makeSingleSharedInstance(141);
      if (_sharedProperties[141] != null) {
        _sharedProperties[141].setReadOnly(true);
      }
      _sharedProperties[142] = makeSingleSharedInstance(142);
      if (_sharedProperties[142] != null) {
        _sharedProperties[142].setReadOnly(true);
      }
      _sharedProperties[143] = makeSingleSharedInstance(143);
      if (_sharedProperties[143] != null) {
        _sharedProperties[143].setReadOnly(true);
      }
      _sharedProperties[144] = makeSingleSharedInstance(144);
      if (_sharedProperties[144] != null) {
        _sharedProperties[144].setReadOnly(true);
      }
      _sharedProperties[145] = makeSingleSharedInstance(145);
      if (_sharedProperties[145] != null) {
        _sharedProperties[145].setReadOnly(true);
      }
      _sharedProperties[146] = makeSingleSharedInstance(146);
      if (_sharedProperties[146] != null) {
        _sharedProperties[146].setReadOnly(true);
      }
      _sharedProperties[147] = makeSingleSharedInstance(147);
      if (_sharedProperties[147] != null) {
        _sharedProperties[147].setReadOnly(true);
      }
      _sharedProperties[148] = makeSingleSharedInstance(148);
      if (_sharedProperties[148] != null) {
        _sharedProperties[148].setReadOnly(true);
      }
      _sharedProperties[149] = makeSingleSharedInstance(149);
      if (_sharedProperties[149] != null) {
        _sharedProperties[149].setReadOnly(true);
      }
      _sharedProperties[150] = makeSingleSharedInstance(150);
      if (_sharedProperties[150] != null) {
        _sharedProperties[150].setReadOnly(true);
      }
      _sharedProperties[151] = makeSingleSharedInstance(151);
      if (_sharedProperties[151] != null) {
        _sharedProperties[151].setReadOnly(true);
      }
      _sharedProperties[152] = makeSingleSharedInstance(152);
      if (_sharedProperties[152] != null) {
        _sharedProperties[152].setReadOnly(true);
      }
      _sharedProperties[153] = makeSingleSharedInstance(153);
      if (_sharedProperties[153] != null) {
        _sharedProperties[153].setReadOnly(true);
      }
      // Ids 154 and 155, the inherited appendEvenIfNotInherited ids, are handled no differently
      // from their neighbours. No flag array changes the order or treatment in this method.
      _sharedProperties[154] = makeSingleSharedInstance(154);
      if (_sharedProperties[154] != null) {
        _sharedProperties[154].setReadOnly(true);
      }
      _sharedProperties[155] = makeSingleSharedInstance(155);
      if (_sharedProperties[155] != null) {
        _sharedProperties[155].setReadOnly(true);
      }
      _sharedProperties[156] = makeSingleSharedInstance(156);
      if (_sharedProperties[156] != null) {
        _sharedProperties[156].setReadOnly(true);
      }
      _sharedProperties[157] = makeSingleSharedInstance(157);
      if (_sharedProperties[157] != null) {
        _sharedProperties[157].setReadOnly(true);
      }
      _sharedProperties[158] = makeSingleSharedInstance(158);
      if (_sharedProperties[158] != null) {
        _sharedProperties[158].setReadOnly(true);
      }
      _sharedProperties[159] = makeSingleSharedInstance(159);
      if (_sharedProperties[159] != null) {
        _sharedProperties[159].setReadOnly(true);
      }
      _sharedProperties[160] = makeSingleSharedInstance(160);
      if (_sharedProperties[160] != null) {
        _sharedProperties[160].setReadOnly(true);
      }
      _sharedProperties[161] = makeSingleSharedInstance(161);
      if (_sharedProperties[161] != null) {
        _sharedProperties[161].setReadOnly(true);
      }
      _sharedProperties[162] = makeSingleSharedInstance(162);
      if (_sharedProperties[162] != null) {
        _sharedProperties[162].setReadOnly(true);
      }
      _sharedProperties[163] = makeSingleSharedInstance(163);
      if (_sharedProperties[163] != null) {
        _sharedProperties[163].setReadOnly(true);
      }
      _sharedProperties[164] = makeSingleSharedInstance(164);
      if (_sharedProperties[164] != null) {
        _sharedProperties[164].setReadOnly(true);
      }
      _sharedProperties[165] = makeSingleSharedInstance(165);
      if (_sharedProperties[165] != null) {
        _sharedProperties[165].setReadOnly(true);
      }
      _sharedProperties[166] = makeSingleSharedInstance(166);
      if (_sharedProperties[166] != null) {
        _sharedProperties[166].setReadOnly(true);
      }
      _sharedProperties[167] = makeSingleSharedInstance(167);
      if (_sharedProperties[167] != null) {
        _sharedProperties[167].setReadOnly(true);
      }
      _sharedProperties[168] = makeSingleSharedInstance(168);
      if (_sharedProperties[168] != null) {
        _sharedProperties[168].setReadOnly(true);
      }
      _sharedProperties[169] = makeSingleSharedInstance(169);
      if (_sharedProperties[169] != null) {
        _sharedProperties[169].setReadOnly(true);
      }
      _sharedProperties[170] = makeSingleSharedInstance(170);
      if (_sharedProperties[170] != null) {
        _sharedProperties[170].setReadOnly(true);
      }
      _sharedProperties[171] = makeSingleSharedInstance(171);
      if (_sharedProperties[171] != null) {
        _sharedProperties[171].setReadOnly(true);
      }
      _sharedProperties[172] = makeSingleSharedInstance(172);
      if (_sharedProperties[172] != null) {
        _sharedProperties[172].setReadOnly(true);
      }
      _sharedProperties[173] = makeSingleSharedInstance(173);
      if (_sharedProperties[173] != null) {
        _sharedProperties[173].setReadOnly(true);
      }
      _sharedProperties[174] = makeSingleSharedInstance(174);
      if (_sharedProperties[174] != null) {
        _sharedProperties[174].setReadOnly(true);
      }
      _sharedProperties[175] = makeSingleSharedInstance(175);
      if (_sharedProperties[175] != null) {
        _sharedProperties[175].setReadOnly(true);
      }
      _sharedProperties[176] = makeSingleSharedInstance(176);
      if (_sharedProperties[176] != null) {
        _sharedProperties[176].setReadOnly(true);
      }
      _sharedProperties[177] = makeSingleSharedInstance(177);
      if (_sharedProperties[177] != null) {
        _sharedProperties[177].setReadOnly(true);
      }
      _sharedProperties[178] = makeSingleSharedInstance(178);
      if (_sharedProperties[178] != null) {
        _sharedProperties[178].setReadOnly(true);
      }
      _sharedProperties[179] = makeSingleSharedInstance(179);
      if (_sharedProperties[179] != null) {
        _sharedProperties[179].setReadOnly(true);
      }
      _sharedProperties[180] = makeSingleSharedInstance(180);
      if (_sharedProperties[180] != null) {
        _sharedProperties[180].setReadOnly(true);
      }
      _sharedProperties[181] = makeSingleSharedInstance(181);
      if (_sharedProperties[181] != null) {
        _sharedProperties[181].setReadOnly(true);
      }
      _sharedProperties[182] = makeSingleSharedInstance(182);
      if (_sharedProperties[182] != null) {
        _sharedProperties[182].setReadOnly(true);
      }
      _sharedProperties[183] = makeSingleSharedInstance(183);
      if (_sharedProperties[183] != null) {
        _sharedProperties[183].setReadOnly(true);
      }
      _sharedProperties[184] = makeSingleSharedInstance(184);
      if (_sharedProperties[184] != null) {
        _sharedProperties[184].setReadOnly(true);
      }
      _sharedProperties[185] = makeSingleSharedInstance(185);
      if (_sharedProperties[185] != null) {
        _sharedProperties[185].setReadOnly(true);
      }
      _sharedProperties[186] = makeSingleSharedInstance(186);
      if (_sharedProperties[186] != null) {
        _sharedProperties[186].setReadOnly(true);
      }
      _sharedProperties[187] = makeSingleSharedInstance(187);
      if (_sharedProperties[187] != null) {
        _sharedProperties[187].setReadOnly(true);
      }
      _sharedProperties[188] = makeSingleSharedInstance(188);
      if (_sharedProperties[188] != null) {
        _sharedProperties[188].setReadOnly(true);
      }
      _sharedProperties[189] = makeSingleSharedInstance(189);
      if (_sharedProperties[189] != null) {
        _sharedProperties[189].setReadOnly(true);
      }
      _sharedProperties[190] = makeSingleSharedInstance(190);
      if (_sharedProperties[190] != null) {
        _sharedProperties[190].setReadOnly(true);
      }
      _sharedProperties[191] = makeSingleSharedInstance(191);
      if (_sharedProperties[191] != null) {
        _sharedProperties[191].setReadOnly(true);
      }
      _sharedProperties[192] = makeSingleSharedInstance(192);
      if (_sharedProperties[192] != null) {
        _sharedProperties[192].setReadOnly(true);
      }
      _sharedProperties[193] = makeSingleSharedInstance(193);
      if (_sharedProperties[193] != null) {
        _sharedProperties[193].setReadOnly(true);
      }
      _sharedProperties[194] = makeSingleSharedInstance(194);
      if (_sharedProperties[194] != null) {
        _sharedProperties[194].setReadOnly(true);
      }
      _sharedProperties[195] = makeSingleSharedInstance(195);
      if (_sharedProperties[195] != null) {
        _sharedProperties[195].setReadOnly(true);
      }
      _sharedProperties[196] = makeSingleSharedInstance(196);
      if (_sharedProperties[196] != null) {
        _sharedProperties[196].setReadOnly(true);
      }
      _sharedProperties[197] = makeSingleSharedInstance(197);
      if (_sharedProperties[197] != null) {
        _sharedProperties[197].setReadOnly(true);
      }
      _sharedProperties[198] = makeSingleSharedInstance(198);
      if (_sharedProperties[198] != null) {
        _sharedProperties[198].setReadOnly(true);
      }
      _sharedProperties[199] = makeSingleSharedInstance(199);
      if (_sharedProperties[199] != null) {
        _sharedProperties[199].setReadOnly(true);
      }
      _sharedProperties[200] = makeSingleSharedInstance(200);
      if (_sharedProperties[200] != null) {
        _sharedProperties[200].setReadOnly(true);
      }
      _sharedProperties[201] = makeSingleSharedInstance(201);
      if (_sharedProperties[201] != null) {
        _sharedProperties[201].setReadOnly(true);
      }
      _sharedProperties[202] = makeSingleSharedInstance(202);
      if (_sharedProperties[202] != null) {
        _sharedProperties[202].setReadOnly(true);
      }
      _sharedProperties[203] = makeSingleSharedInstance(203);
      if (_sharedProperties[203] != null) {
        _sharedProperties[203].setReadOnly(true);
      }
      _sharedProperties[204] = makeSingleSharedInstance(204);
      if (_sharedProperties[204] != null) {
        _sharedProperties[204].setReadOnly(true);
      }
      _sharedProperties[205] = makeSingleSharedInstance(205);
      if (_sharedProperties[205] != null) {
        _sharedProperties[205].setReadOnly(true);
      }
      _sharedProperties[206] = makeSingleSharedInstance(206);
      if (_sharedProperties[206] != null) {
        _sharedProperties[206].setReadOnly(true);
      }
      _sharedProperties[207] = makeSingleSharedInstance(207);
      if (_sharedProperties[207] != null) {
        _sharedProperties[207].setReadOnly(true);
      }
      _sharedProperties[208] = makeSingleSharedInstance(208);
      if (_sharedProperties[208] != null) {
        _sharedProperties[208].setReadOnly(true);
      }
      _sharedProperties[209] = makeSingleSharedInstance(209);
      if (_sharedProperties[209] != null) {
        _sharedProperties[209].setReadOnly(true);
      }
      _sharedProperties[210] = makeSingleSharedInstance(210);
      if (_sharedProperties[210] != null) {
        _sharedProperties[210].setReadOnly(true);
      }
      _sharedProperties[211] = makeSingleSharedInstance(211);
      if (_sharedProperties[211] != null) {
        _sharedProperties[211].setReadOnly(true);
      }
      _sharedProperties[212] = makeSingleSharedInstance(212);
      if (_sharedProperties[212] != null) {
        _sharedProperties[212].setReadOnly(true);
      }
      _sharedProperties[213] = makeSingleSharedInstance(213);
      if (_sharedProperties[213] != null) {
        _sharedProperties[213].setReadOnly(true);
      }
      _sharedProperties[214] = makeSingleSharedInstance(214);
      if (_sharedProperties[214] != null) {
        _sharedProperties[214].setReadOnly(true);
      }
      _sharedProperties[215] = makeSingleSharedInstance(215);
      if (_sharedProperties[215] != null) {
        _sharedProperties[215].setReadOnly(true);
      }
      _sharedProperties[216] = makeSingleSharedInstance(216);
      if (_sharedProperties[216] != null) {
        _sharedProperties[216].setReadOnly(true);
      }
      // id 217 is requested like its neighbours. It is passed here as an int, while nameToId
      // stores it as a short, and both types hold every id up to 344.
      _sharedProperties[217] = makeSingleSharedInstance(217);
      if (_sharedProperties[217] != null) {
        _sharedProperties[217].setReadOnly(true);
      }
      _sharedProperties[218] = makeSingleSharedInstance(218);
      if (_sharedProperties[218] != null) {
        _sharedProperties[218].setReadOnly(true);
      }
      _sharedProperties[219] = makeSingleSharedInstance(219);
      if (_sharedProperties[219] != null) {
        _sharedProperties[219].setReadOnly(true);
      }
      _sharedProperties[220] = makeSingleSharedInstance(220);
      if (_sharedProperties[220] != null) {
        _sharedProperties[220].setReadOnly(true);
      }
      _sharedProperties[221] = makeSingleSharedInstance(221);
      if (_sharedProperties[221] != null) {
        _sharedProperties[221].setReadOnly(true);
      }
      _sharedProperties[222] = makeSingleSharedInstance(222);
      if (_sharedProperties[222] != null) {
        _sharedProperties[222].setReadOnly(true);
      }
      _sharedProperties[223] = makeSingleSharedInstance(223);
      if (_sharedProperties[223] != null) {
        _sharedProperties[223].setReadOnly(true);
      }
      _sharedProperties[224] = makeSingleSharedInstance(224);
      if (_sharedProperties[224] != null) {
        _sharedProperties[224].setReadOnly(true);
      }
      _sharedProperties[225] = makeSingleSharedInstance(225);
      if (_sharedProperties[225] != null) {
        _sharedProperties[225].setReadOnly(true);
      }
      _sharedProperties[226] = makeSingleSharedInstance(226);
      if (_sharedProperties[226] != null) {
        _sharedProperties[226].setReadOnly(true);
      }
      _sharedProperties[227] = makeSingleSharedInstance(227);
      if (_sharedProperties[227] != null) {
        _sharedProperties[227].setReadOnly(true);
      }
      _sharedProperties[228] = makeSingleSharedInstance(228);
      if (_sharedProperties[228] != null) {
        _sharedProperties[228].setReadOnly(true);
      }
      _sharedProperties[229] = makeSingleSharedInstance(229);
      if (_sharedProperties[229] != null) {
        _sharedProperties[229].setReadOnly(true);
      }
      _sharedProperties[230] = makeSingleSharedInstance(230);
      if (_sharedProperties[230] != null) {
        _sharedProperties[230].setReadOnly(true);
      }
      _sharedProperties[231] = makeSingleSharedInstance(231);
      if (_sharedProperties[231] != null) {
        _sharedProperties[231].setReadOnly(true);
      }
      // After 231 the next request is for 254. Ids 232 to 253 are skipped, just as in the
      // constructor.
      _sharedProperties[254] = makeSingleSharedInstance(254);
      if (_sharedProperties[254] != null) {
        _sharedProperties[254].setReadOnly(true);
      }
      _sharedProperties[255] = makeSingleSharedInstance(255);
      if (_sharedProperties[255] != null) {
        _sharedProperties[255].setReadOnly(true);
      }
      _sharedProperties[256] = makeSingleSharedInstance(256);
      if (_sharedProperties[256] != null) {
        _sharedProperties[256].setReadOnly(true);
      }
      _sharedProperties[257] = makeSingleSharedInstance(257);
      if (_sharedProperties[257] != null) {
        _sharedProperties[257].setReadOnly(true);
      }
      _sharedProperties[258] = makeSingleSharedInstance(258);
      if (_sharedProperties[258] != null) {
        _sharedProperties[258].setReadOnly(true);
      }
      _sharedProperties[259] = makeSingleSharedInstance(259);
      if (_sharedProperties[259] != null) {
        _sharedProperties[259].setReadOnly(true);
      }
      _sharedProperties[260] = makeSingleSharedInstance(260);
      if (_sharedProperties[260] != null) {
        _sharedProperties[260].setReadOnly(true);
      }
      _sharedProperties[261] = makeSingleSharedInstance(261);
      if (_sharedProperties[261] != null) {
        _sharedProperties[261].setReadOnly(true);
      }
      // After 261 the next request is for 263. Id 262 is never requested, so its slot stays null
      // even though its constructor was recorded.
      _sharedProperties[263] = makeSingleSharedInstance(263);
      if (_sharedProperties[263] != null) {
        _sharedProperties[263].setReadOnly(true);
      }
      _sharedProperties[264] = makeSingleSharedInstance(264);
      if (_sharedProperties[264] != null) {
        _sharedProperties[264].setReadOnly(true);
      }
      _sharedProperties[265] = makeSingleSharedInstance(265);
      if (_sharedProperties[265] != null) {
        _sharedProperties[265].setReadOnly(true);
      }
      _sharedProperties[266] = makeSingleSharedInstance(266);
      if (_sharedProperties[266] != null) {
        _sharedProperties[266].setReadOnly(true);
      }
      _sharedProperties[267] = makeSingleSharedInstance(267);
      if (_sharedProperties[267] != null) {
        _sharedProperties[267].setReadOnly(true);
      }
      _sharedProperties[268] = makeSingleSharedInstance(268);
      if (_sharedProperties[268] != null) {
        _sharedProperties[268].setReadOnly(true);
      }
      _sharedProperties[269] = makeSingleSharedInstance(269);
      if (_sharedProperties[269] != null) {
        _sharedProperties[269].setReadOnly(true);
      }
      _sharedProperties[270] = makeSingleSharedInstance(270);
      if (_sharedProperties[270] != null) {
        _sharedProperties[270].setReadOnly(true);
      }
      _sharedProperties[271] = makeSingleSharedInstance(271);
      if (_sharedProperties[271] != null) {
        _sharedProperties[271].setReadOnly(true);
      }
      _sharedProperties[272] = makeSingleSharedInstance(272);
      if (_sharedProperties[272] != null) {
        _sharedProperties[272].setReadOnly(true);
      }
      _sharedProperties[273] = makeSingleSharedInstance(273);
      if (_sharedProperties[273] != null) {
        _sharedProperties[273].setReadOnly(true);
      }
      _sharedProperties[274] = makeSingleSharedInstance(274);
      if (_sharedProperties[274] != null) {
        _sharedProperties[274].setReadOnly(true);
      }
      _sharedProperties[275] = makeSingleSharedInstance(275);
      if (_sharedProperties[275] != null) {
        _sharedProperties[275].setReadOnly(true);
      }
      _sharedProperties[276] = makeSingleSharedInstance(276);
      if (_sharedProperties[276] != null) {
        _sharedProperties[276].setReadOnly(true);
      }
      _sharedProperties[277] = makeSingleSharedInstance(277);
      if (_sharedProperties[277] != null) {
        _sharedProperties[277].setReadOnly(true);
      }
      _sharedProperties[278] = makeSingleSharedInstance(278);
      if (_sharedProperties[278] != null) {
        _sharedProperties[278].setReadOnly(true);
      }
      // After 278 the next request is for 290. Ids 279 to 289 are skipped here just as in the
      // reflection pass, and their slots stay null.
      _sharedProperties[290] = makeSingleSharedInstance(290);
      if (_sharedProperties[290] != null) {
        _sharedProperties[290].setReadOnly(true);
      }
      _sharedProperties[291] = makeSingleSharedInstance(291);
      if (_sharedProperties[291] != null) {
        _sharedProperties[291].setReadOnly(true);
      }
      _sharedProperties[292] = makeSingleSharedInstance(292);
      if (_sharedProperties[292] != null) {
        _sharedProperties[292].setReadOnly(true);
      }
      _sharedProperties[293] = makeSingleSharedInstance(293);
      if (_sharedProperties[293] != null) {
        _sharedProperties[293].setReadOnly(true);
      }
      _sharedProperties[294] = makeSingleSharedInstance(294);
      if (_sharedProperties[294] != null) {
        _sharedProperties[294].setReadOnly(true);
      }
      _sharedProperties[295] = makeSingleSharedInstance(295);
      if (_sharedProperties[295] != null) {
        _sharedProperties[295].setReadOnly(true);
      }
      _sharedProperties[296] = makeSingleSharedInstance(296);
      if (_sharedProperties[296] != null) {
        _sharedProperties[296].setReadOnly(true);
      }
      _sharedProperties[297] = makeSingleSharedInstance(297);
      if (_sharedProperties[297] != null) {
        _sharedProperties[297].setReadOnly(true);
      }
      _sharedProperties[298] = makeSingleSharedInstance(298);
      if (_sharedProperties[298] != null) {
        _sharedProperties[298].setReadOnly(true);
      }
      _sharedProperties[299] = makeSingleSharedInstance(299);
      if (_sharedProperties[299] != null) {
        _sharedProperties[299].setReadOnly(true);
      }
      _sharedProperties[300] = makeSingleSharedInstance(300);
      if (_sharedProperties[300] != null) {
        _sharedProperties[300].setReadOnly(true);
      }
      _sharedProperties[301] = makeSingleSharedInstance(301);
      if (_sharedProperties[301] != null) {
        _sharedProperties[301].setReadOnly(true);
      }
      _sharedProperties[302] = makeSingleSharedInstance(302);
      if (_sharedProperties[302] != null) {
        _sharedProperties[302].setReadOnly(true);
      }
      _sharedProperties[303] = makeSingleSharedInstance(303);
      if (_sharedProperties[303] != null) {
        _sharedProperties[303].setReadOnly(true);
      }
      // Index 304 is skipped, consistent with the name and constructor tables.
      _sharedProperties[305] = makeSingleSharedInstance(305);
      if (_sharedProperties[305] != null) {
        _sharedProperties[305].setReadOnly(true);
      }
      _sharedProperties[306] = makeSingleSharedInstance(306);
      if (_sharedProperties[306] != null) {
        _sharedProperties[306].setReadOnly(true);
      }
      _sharedProperties[307] = makeSingleSharedInstance(307);
      if (_sharedProperties[307] != null) {
        _sharedProperties[307].setReadOnly(true);
      }
      _sharedProperties[308] = makeSingleSharedInstance(308);
      if (_sharedProperties[308] != null) {
        _sharedProperties[308].setReadOnly(true);
      }
      // Index 309 is skipped here too.
      _sharedProperties[310] = makeSingleSharedInstance(310);
      if (_sharedProperties[310] != null) {
        _sharedProperties[310].setReadOnly(true);
      }
      _sharedProperties[311] = makeSingleSharedInstance(311);
      if (_sharedProperties[311] != null) {
        _sharedProperties[311].setReadOnly(true);
      }
      _sharedProperties[312] = makeSingleSharedInstance(312);
      if (_sharedProperties[312] != null) {
        _sharedProperties[312].setReadOnly(true);
      }
      _sharedProperties[313] = makeSingleSharedInstance(313);
      if (_sharedProperties[313] != null) {
        _sharedProperties[313].setReadOnly(true);
      }
      _sharedProperties[314] = makeSingleSharedInstance(314);
      if (_sharedProperties[314] != null) {
        _sharedProperties[314].setReadOnly(true);
      }
      _sharedProperties[315] = makeSingleSharedInstance(315);
      if (_sharedProperties[315] != null) {
        _sharedProperties[315].setReadOnly(true);
      }
      _sharedProperties[316] = makeSingleSharedInstance(316);
      if (_sharedProperties[316] != null) {
        _sharedProperties[316].setReadOnly(true);
      }
      _sharedProperties[317] = makeSingleSharedInstance(317);
      if (_sharedProperties[317] != null) {
        _sharedProperties[317].setReadOnly(true);
      }
      _sharedProperties[318] = makeSingleSharedInstance(318);
      if (_sharedProperties[318] != null) {
        _sharedProperties[318].setReadOnly(true);
      }
      _sharedProperties[319] = makeSingleSharedInstance(319);
      if (_sharedProperties[319] != null) {
        _sharedProperties[319].setReadOnly(true);
      }
      _sharedProperties[320] = makeSingleSharedInstance(320);
      if (_sharedProperties[320] != null) {
        _sharedProperties[320].setReadOnly(true);
      }
      _sharedProperties[321] = makeSingleSharedInstance(321);
      if (_sharedProperties[321] != null) {
        _sharedProperties[321].setReadOnly(true);
      }
      _sharedProperties[322] = makeSingleSharedInstance(322);
      if (_sharedProperties[322] != null) {
        _sharedProperties[322].setReadOnly(true);
      }
      _sharedProperties[323] = makeSingleSharedInstance(323);
      if (_sharedProperties[323] != null) {
        _sharedProperties[323].setReadOnly(true);
      }
      _sharedProperties[324] = makeSingleSharedInstance(324);
      if (_sharedProperties[324] != null) {
        _sharedProperties[324].setReadOnly(true);
      }
      _sharedProperties[325] = makeSingleSharedInstance(325);
      if (_sharedProperties[325] != null) {
        _sharedProperties[325].setReadOnly(true);
      }
      _sharedProperties[326] = makeSingleSharedInstance(326);
      if (_sharedProperties[326] != null) {
        _sharedProperties[326].setReadOnly(true);
      }
      _sharedProperties[327] = makeSingleSharedInstance(327);
      if (_sharedProperties[327] != null) {
        _sharedProperties[327].setReadOnly(true);
      }
      _sharedProperties[328] = makeSingleSharedInstance(328);
      if (_sharedProperties[328] != null) {
        _sharedProperties[328].setReadOnly(true);
      }
      _sharedProperties[329] = makeSingleSharedInstance(329);
      if (_sharedProperties[329] != null) {
        _sharedProperties[329].setReadOnly(true);
      }
      _sharedProperties[330] = makeSingleSharedInstance(330);
      if (_sharedProperties[330] != null) {
        _sharedProperties[330].setReadOnly(true);
      }
      _sharedProperties[331] = makeSingleSharedInstance(331);
      if (_sharedProperties[331] != null) {
        _sharedProperties[331].setReadOnly(true);
      }
      _sharedProperties[332] = makeSingleSharedInstance(332);
      if (_sharedProperties[332] != null) {
        _sharedProperties[332].setReadOnly(true);
      }
      _sharedProperties[333] = makeSingleSharedInstance(333);
      if (_sharedProperties[333] != null) {
        _sharedProperties[333].setReadOnly(true);
      }
      _sharedProperties[334] = makeSingleSharedInstance(334);
      if (_sharedProperties[334] != null) {
        _sharedProperties[334].setReadOnly(true);
      }
      _sharedProperties[335] = makeSingleSharedInstance(335);
      if (_sharedProperties[335] != null) {
        _sharedProperties[335].setReadOnly(true);
      }
      _sharedProperties[336] = makeSingleSharedInstance(336);
      if (_sharedProperties[336] != null) {
        _sharedProperties[336].setReadOnly(true);
      }
      _sharedProperties[337] = makeSingleSharedInstance(337);
      if (_sharedProperties[337] != null) {
        _sharedProperties[337].setReadOnly(true);
      }
      _sharedProperties[338] = makeSingleSharedInstance(338);
      if (_sharedProperties[338] != null) {
        _sharedProperties[338].setReadOnly(true);
      }
      // Index 339 is skipped, so the final run covers 340 to 344.
      _sharedProperties[340] = makeSingleSharedInstance(340);
      if (_sharedProperties[340] != null) {
        _sharedProperties[340].setReadOnly(true);
      }
      _sharedProperties[341] = makeSingleSharedInstance(341);
      if (_sharedProperties[341] != null) {
        _sharedProperties[341].setReadOnly(true);
      }
      _sharedProperties[342] = makeSingleSharedInstance(342);
      if (_sharedProperties[342] != null) {
        _sharedProperties[342].setReadOnly(true);
      }
      _sharedProperties[343] = makeSingleSharedInstance(343);
      if (_sharedProperties[343] != null) {
        _sharedProperties[343].setReadOnly(true);
      }
      // This is the last request, at index 344, the top of the 345-slot array. Extending the id
      // range means adding a step here as well as in both passes of the constructor, because
      // nothing derives this list from names or _constructors.
      _sharedProperties[344] = makeSingleSharedInstance(344);
      if (_sharedProperties[344] != null) {
        _sharedProperties[344].setReadOnly(true);
      }
    }
  }
}
