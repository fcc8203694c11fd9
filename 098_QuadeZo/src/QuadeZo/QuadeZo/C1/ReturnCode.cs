/*
 * Lists C1 result codes. Zero is success, 1 to 21 are specific errors, -1 marks an undefined
 * result and 1000 a timeout. Alias members below reuse these same numeric values.
 */
namespace QuadeZo.QuadeZo.C1
{
    public enum ReturnCode
    {
        NOT_DEFINED = -1,
        OK = 0,
        ERRCODE_INTERNAL = 1,
        ERRCODE_BAD_PARAMETER = 2,
        ERRCODE_IS_FACTORY_IMG = 3,
        ERRCODE_BAD_FRIENDLYNAME = 4,
        ERRCODE_COULD_NOT_REMOVE_DEVICE = 5,
        ERRCODE_SOURCE_DEVICE_NOT_FOUND = 6,
        ERRCODE_INVALID_IP_ADDRESS = 7,
        ERRCODE_INVALID_SUBNET_MASK = 8,
        ERRCODE_INVALID_GATEWAY = 9,
        ERRCODE_IP_MANDATORY_ON_NO_DHCP = 10, 
        ERRCODE_SUBMASK_MANDATORY_ON_NO_DHCP = 11,
        ERRCODE_NO_IP_ADDRESS_ON_DHCP = 12,
        ERRCODE_AUTH_FAILED = 13, 
        /// <summary>
        /// No member has value 14, so casting 14 to this enum gives an unnamed value.
        /// </summary>
        ERRCODE_INVALID_CONTENTTYPE = 15, 
        ERRCODE_INVALID_JSON = 16, 
        ERRCODE_DHCP_POOL_OUT_OF_RANGE = 17, 
        ERRCODE_INVALID_DNS_SERVER = 18, 
        ERRCODE_INVALID_IMAGE = 19, 
        ERRCODE_FEATURE_UNLICENSED = 20, 
        ERRCODE_INVALID_LICENSE = 21, 
        TIMEOUT = 1000,
        // other names of the same codes
        NoError = OK, NO_ERROR = OK, Success = OK, Normal = OK,
        /// <summary>
        /// These names equal TIMEOUT, so a switch cannot hold separate cases for them, and ToString
        /// on 1000 may return any one of the names.
        /// </summary>
        NotConnected = TIMEOUT, NoAnswerFromDevice = TIMEOUT, DEVICENOTFOUND = TIMEOUT,
        INVALID_ARGUMENT = ERRCODE_BAD_PARAMETER, INVALID_LICENSE_KEY = ERRCODE_INVALID_LICENSE,
        // another C1 client's codes that this client never gives
        NoConnection = 1001, HandlerNull = 1002, ResendImage = 1003, NoExistingNetworkConnection = 1004
    }
}
