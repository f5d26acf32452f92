/*
 * Checks the user store as the program reaches it through ObnoVik, each test on its own new
 * temporary folder. It covers adding and logging in, and refusing wrong passwords, empty IDs,
 * repeated IDs and IDs that leave the user folder. It also covers the ID list.
 */
using System;
using System.IO;
using AppManager;
using UserStore;
using Xunit;

// Make and the program's tests change the current folder, which is one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UserStoreTests
{
    // The program's own path to the users: ObnoVik's one CUserOperation, bound to a new folder.
    static CUserOperation NewUsers()
    {
        ObnoVik app = new ObnoVik();
        app.SetPath(TestDir.Make());
        return app.GetUserOper();
    }

    static CUserInfo User(string id, string passwd)
    {
        // Sets the nickname to the ID, as the main window does.
        CUserInfo info = new CUserInfo();
        info.sId = id;
        info.sNick = id;
        info.sPasswd = passwd;
        return info;
    }

    [Fact]
    public void AddThenLoginWithTheRightPassword()
    {
        CUserOperation users = NewUsers();
        Assert.True(users.Add(User("kim", "pw1")));
        Assert.True(users.Login(User("kim", "pw1")));
        Assert.True(users.IsLogin());
        Assert.Equal("kim", users.GetUserInfo().sId);
    }

    [Fact]
    public void LoginRefusesAWrongPasswordAndAnEmptyId()
    {
        CUserOperation users = NewUsers();
        users.Add(User("kim", "pw1"));
        Assert.False(users.Login(User("kim", "pw2")));
        Assert.False(users.IsLogin());
        // A failed login leaves no user info behind.
        Assert.Null(users.GetUserInfo());
        Assert.False(users.Login(User("", "pw1")));
    }

    [Fact]
    public void AddRefusesAnIdThatExistsOrLeavesTheUserFolder()
    {
        CUserOperation users = NewUsers();
        Assert.True(users.Add(User("kim", "pw1")));
        Assert.False(users.Add(User("kim", "other")));
        Assert.True(users.Login(User("kim", "pw1")));

        // A path-like ID is refused and writes nothing one folder up. Logging in is refused too
        // through a path that would lead back to kim's real file.
        Assert.False(users.Add(User("../kim", "pw1")));
        Assert.False(File.Exists(Path.Combine(users.getPath(), "data", "kim")));
        Assert.False(users.Login(User("../user/kim", "pw1")));
    }

    [Fact]
    public void GetIdListListsTheIdsAdded()
    {
        CUserOperation users = NewUsers();
        // An empty store has no list file and gives an empty string; the IDs then come back one
        // per line in the order they were added.
        Assert.Equal("", users.GetIdList());
        users.Add(User("kim", "a"));
        users.Add(User("lee", "b"));
        Assert.Equal("kim\nlee\n", users.GetIdList());
    }
}

static class TestDir
{
    public static string Make()
    {
        // A unique folder under the temp path on each call; it is left in place afterwards.
        string dir = Path.Combine(Path.GetTempPath(), "obnovik-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }
}
