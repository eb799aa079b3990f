/*
 * Tags the six kinds of JSON value; String is 0 and so the default.
 */
namespace Boomlagoon.JSON
{
    public enum JSONValueType {
        String,
        Number,
        Object,
        Array,
        Boolean,
        Null
    };
}
