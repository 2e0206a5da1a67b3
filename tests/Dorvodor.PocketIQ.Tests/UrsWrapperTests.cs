/*
 * Tests the account and device service wrappers against the server that UrsServerFixture starts in
 * this process. The first test follows the required order: create an account, log in, check the
 * device status, register the device under the logged-in account's organisation, then check the
 * status again. The other tests show that application product keys are refused and that a port
 * with no listener gives a response code of int.MinValue instead of an exception.
 */
using Dorvodor.IQ.Urs;
using Dorvodor.IQ.Urs.AccountService;
using Dorvodor.IQ.Urs.DeviceService;
using Xunit;

namespace Dorvodor.PocketIQ.Tests
{
    public class UrsWrapperTests : IClassFixture<UrsServerFixture>
    {
        private readonly string address;

        public UrsWrapperTests(UrsServerFixture server)
        {
            // Through IClassFixture, every test in this class uses one server instance, so data
            // one test creates, such as the "fleet" account, stays there for the others.
            address = server.Address;
        }

        [Fact]
        public void AccountLogsInAndRegistersTheDevice()
        {
            var accounts = new AccountServiceWrapper(address);
            var devices = new DeviceServiceWrapper(address);
            SO_UserDetails created, loggedIn;
            Assert.Equal(UserResponseCode.Success, accounts.CreateAccount(new SO_AccountDetail { Username = "fleet", Password = "secret1", FullName = "Pat Fleet" }, out created));
            // A second create with the same username returns UsernameTaken even when the other
            // fields differ.
            Assert.Equal(UserResponseCode.UsernameTaken, accounts.CreateAccount(new SO_AccountDetail { Username = "fleet", Password = "other" }, out created));
            Assert.Equal(UserResponseCode.InvalidCredentials, accounts.AuthenticateUser("fleet", "wrong", out loggedIn));
            // A successful login returns UserRetrieved, not Success. The loggedIn details supply
            // the OrgReference that registration needs below.
            Assert.Equal(UserResponseCode.UserRetrieved, accounts.AuthenticateUser("fleet", "secret1", out loggedIn));

            // The Specified flags follow the XML serialization pattern, in which a value-type
            // field is sent only when its matching flag is true.
            var auth = new SO_DeviceAuth { ProductId = 3, ProductIdSpecified = true, ProductKey = "DEVICEKEY", SerialNumber = 77, SerialNumberSpecified = true };
            SO_DeviceStatus status;
            Assert.Equal(DeviceResponseCode.Success, devices.GetDeviceStatus(auth, out status));
            Assert.NotEqual("Registered", status.KeyStatus);

            SO_DeviceDetails details;
            // The product id, key and serial match auth, so the later status lookup finds this
            // device. UserName is the account created above.
            var register = new SO_DeviceRegister { ProductId = 3, ProductIdSpecified = true, ProductKey = "DEVICEKEY", SerialNumber = 77, SerialNumberSpecified = true, UserName = "fleet", OrgReference = loggedIn.OrgReference, DeviceNickname = "Truck tool" };
            Assert.Equal(RegistrationResponseCode.Success, devices.RegisterDevice(register, out details));
            Assert.Equal(DeviceResponseCode.Success, devices.GetDeviceStatus(auth, out status));
            Assert.Equal("Registered", status.KeyStatus);
            Assert.Equal("fleet", status.AssignedUserName);
        }

        // Identifying or registering an application by product key is the licence server's job: the stand-in refuses.
        [Fact]
        public void ProductKeysAreRefused()
        {
            var devices = new DeviceServiceWrapper(address);
            SO_DeviceAppIdentifyResp identify;
            string activationCode;
            Assert.NotEqual(DeviceResponseCode.Success, devices.IdentifyApplication("ABCDEFGHJKLMN", out identify));
            Assert.NotEqual(RegistrationResponseCode.Success, devices.RegisterApplication(new SO_DeviceAppRegisterReq { AppProductKey = "ABCDEFGHJKLMN" }, out activationCode));
            // When the request is refused, no activation code comes back.
            Assert.Null(activationCode);
        }

        [Fact]
        public void UnreachableServerIsAConnectionFailure()
        {
            // FreePort's port has just been released with nothing listening on it, so the
            // connection fails.
            var devices = new DeviceServiceWrapper("http://127.0.0.1:" + UrsServerFixture.FreePort() + "/WebServices/");
            SO_DeviceStatus status;
            // The wrapper turns the failed connection into a response code with the integer value
            // int.MinValue rather than throwing.
            Assert.Equal(int.MinValue, (int)devices.GetDeviceStatus(new SO_DeviceAuth(), out status));
        }
    }
}
