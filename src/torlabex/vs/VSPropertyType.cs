/*
 * Three property kinds; Normal is zero, so it is the default value.
 */
namespace torlabex.vs {
    public enum VSPropertyType {
        Normal,
        Ignore,
        Lock
    }
}
