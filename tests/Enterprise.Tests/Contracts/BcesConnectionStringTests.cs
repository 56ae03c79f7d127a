/*
 * Checks the two accepted forms of BcesConnectionString: semicolon-separated key=value pairs
 * (Host, Port, UPN, Password) and a bare host:port. The last test shows that port 8686 is used
 * when the port is absent or not a number.
 */
using FenveTor.EnterpriseService.Contracts.Discovery;
using Xunit;

namespace Enterprise.Tests.Contracts
{
    public class BcesConnectionStringTests
    {
        [Fact]
        public void KeyValueFormIsParsed()
        {
            var cs = new BcesConnectionString("Host=127.0.0.1;Port=9100;UPN=svc@example.test;Password=pw");

            Assert.Equal("127.0.0.1", cs.Host);
            Assert.Equal(9100, cs.Port);
            Assert.Equal("svc@example.test", cs.UPN);
            Assert.Equal("pw", cs.Password);
        }

        [Fact]
        public void HostColonPortFormIsParsed()
        {
            var cs = new BcesConnectionString("127.0.0.1:9200");

            Assert.Equal("127.0.0.1", cs.Host);
            Assert.Equal(9200, cs.Port);
        }

        [Fact]
        public void MissingOrInvalidPortGivesTheDefault()
        {
            Assert.Equal(8686, new BcesConnectionString("127.0.0.1").Port);
            // The value "abc" is not numeric, so this test expects the default port rather than an
            // exception.
            Assert.Equal(8686, new BcesConnectionString("Host=127.0.0.1;Port=abc").Port);
        }
    }
}
