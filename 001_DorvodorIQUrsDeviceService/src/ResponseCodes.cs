namespace Dorvodor.IQ.Urs
{
    /// <summary>
    /// Result of a device service call. The ErrorCode of a response is one of these values;
    /// None and Success are the same value. ServerError: no usable answer (SOAP fault, bad
    /// response); ConnectionFailure (int.MinValue): the server could not be reached.
    /// </summary>
    public enum DeviceResponseCode
    {
        None = 0,
        Success = None,
        DeviceNotFound = 1,
        NoManifests = 2,
        ProductKeyNotAccepted = 3,
        InvalidRequest = 4,
        ServerError = -1,
        ConnectionFailure = int.MinValue
    }

    /// <summary>
    /// Result of a device or application registration. None and Success are the same value.
    /// </summary>
    public enum RegistrationResponseCode
    {
        None = 0,
        Success = None,
        UserNotFound = 1,
        OrgNotFound = 2,
        ProductKeyNotAccepted = 3,
        InvalidRequest = 4,
        ServerError = -1,
        ConnectionFailure = int.MinValue
    }

    /// <summary>
    /// Result of an account service call. None, Success, UserRetrieved and ERROR_SUCCESS are
    /// the same value.
    /// </summary>
    public enum UserResponseCode
    {
        None = 0,
        Success = None,
        UserRetrieved = None,
        ERROR_SUCCESS = None,
        InvalidCredentials = 1,
        UsernameTaken = 2,
        UserNotFound = 3,
        OrgNotFound = 4,
        InvalidRequest = 5,
        ServerError = -1,
        ConnectionFailure = int.MinValue
    }

    /// <summary>
    /// Text shown to the user for a DeviceResponseCode.
    /// </summary>
    public static class DeviceResponseCodeLookup
    {
        public static string GetMessage(DeviceResponseCode code)
        {
            switch (code)
            {
                case DeviceResponseCode.Success:
                    return "The request succeeded.";
                case DeviceResponseCode.DeviceNotFound:
                    return "The device is not known to the registration server.";
                case DeviceResponseCode.NoManifests:
                    return "No software updates are available.";
                case DeviceResponseCode.ProductKeyNotAccepted:
                    return "The product key was not accepted.";
                case DeviceResponseCode.InvalidRequest:
                    return "The registration server rejected the request.";
                case DeviceResponseCode.ServerError:
                    return "The registration server could not process the request.";
                case DeviceResponseCode.ConnectionFailure:
                    return "Could not connect to the registration server.";
                default:
                    return string.Format("The registration server returned error {0}.", (int)code);
            }
        }
    }

    /// <summary>
    /// Text shown to the user for a RegistrationResponseCode.
    /// </summary>
    public static class RegistrationResponseCodeLookup
    {
        public static string GetMessage(RegistrationResponseCode code)
        {
            switch (code)
            {
                case RegistrationResponseCode.Success:
                    return "The registration succeeded.";
                case RegistrationResponseCode.UserNotFound:
                    return "The user account was not found.";
                case RegistrationResponseCode.OrgNotFound:
                    return "The organization was not found.";
                case RegistrationResponseCode.ProductKeyNotAccepted:
                    return "The product key was not accepted.";
                case RegistrationResponseCode.InvalidRequest:
                    return "The registration server rejected the request.";
                case RegistrationResponseCode.ServerError:
                    return "The registration server could not process the request.";
                case RegistrationResponseCode.ConnectionFailure:
                    return "Could not connect to the registration server.";
                default:
                    return string.Format("The registration server returned error {0}.", (int)code);
            }
        }
    }

    /// <summary>
    /// Text shown to the user for a UserResponseCode.
    /// </summary>
    public static class UserResponseCodeLookup
    {
        public static string GetMessage(UserResponseCode code)
        {
            switch (code)
            {
                case UserResponseCode.Success:
                    return "The request succeeded.";
                case UserResponseCode.InvalidCredentials:
                    return "The user name or password is incorrect.";
                case UserResponseCode.UsernameTaken:
                    return "The user name is already in use.";
                case UserResponseCode.UserNotFound:
                    return "The user account was not found.";
                case UserResponseCode.OrgNotFound:
                    return "The organization was not found.";
                case UserResponseCode.InvalidRequest:
                    return "The account server rejected the request.";
                case UserResponseCode.ServerError:
                    return "The account server could not process the request.";
                case UserResponseCode.ConnectionFailure:
                    return "Could not connect to the account server.";
                default:
                    return string.Format("The account server returned error {0}.", (int)code);
            }
        }
    }
}
