/*
 * Names the leader-length property and its id on top of HandCodedLeaderLengthProperty, which
 * supplies the behaviour; getPropertyName is static, so the name is available without an instance.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.properties.bases;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.properties.generated {
    internal class LeaderLengthProperty : HandCodedLeaderLengthProperty {
        public static string getPropertyName() => "leader-length";
        public override short getId() => (short) Property.LEADER_LENGTH;
        public override string getName() => getPropertyName();
        public LeaderLengthProperty(RenderingContext rc) : base(rc) { }
    }
}
