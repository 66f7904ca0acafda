/*
 * Checks the static lookups that find a user row by username: a saved user's name and access type
 * come back, and an unknown username gives an empty string.
 */
using AlneRio.Controllers;
using AlneRio.Models;
using Xunit;

namespace AlneRio.Tests
{
    public class UserTests
    {
        [Fact]
        public void SignedInUserIsLookedUpByUsername()
        {
            string username = Site.Unique("u");
            var db = new UsersContext();
            db.Users.Add(new User { username = username, fname = "Ana Cruz", accesstype = "Admin" });
            db.SaveChanges();

            Assert.Equal("Ana Cruz", MastersController.GetFname(username));
            Assert.Equal("Admin", MastersController.Accesstype(username));
            Assert.Equal("Admin", MastersController.GetAccessType_usingUsername(username));
            // Given an existing username, this lookup returns that same username.
            Assert.Equal(username, MastersController.GetUsernameUsingIDNO(username));
        }

        [Fact]
        public void UnknownUsernameGivesEmptyUsername()
        {
            Assert.Equal("", MastersController.GetUsernameUsingIDNO(Site.Unique("nobody")));
        }
    }
}
