/// <summary>
/// Declares an internal static class that has no members and cannot be instantiated.
/// </summary>
internal static class InterceptorTypes
{
}
