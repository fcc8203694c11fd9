/*
 * Pairs a raw JSON response string with its ReturnCode.
 */
namespace QuadeZo.QuadeZo.C1
{
    internal class C1StatusResponse
    {
        public string JsonResponse { get; set; }
        public ReturnCode ReturnCode { get; set; }
    }
}
