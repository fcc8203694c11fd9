// Written for the build: AutorunContent (the kind of content on an inserted disk, carried by
// AutorunEventArgs) stands in no part. No code reads its values, so it declares none.
namespace BraneRix.TrendViews
{
    public enum AutorunContent
    {
    }
}
