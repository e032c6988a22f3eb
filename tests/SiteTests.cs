//// Drives the started site at VELMELIO_URL (http://127.0.0.1:8080 by default).
using System.Text.RegularExpressions;
using Xunit;

public class SiteTests
{
    /// <summary>
    /// Shared by every test, this client keeps the login cookie between calls and does not follow
    /// redirects, so Login can read the redirect target; each call acts as whichever account logged
    /// in last.
    /// </summary>
    static readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
    {
        BaseAddress = new Uri(Environment.GetEnvironmentVariable("VELMELIO_URL") ?? "http://127.0.0.1:8080")
    };
    /// <summary>
    /// A second client with its own cookies, so its requests carry no login; it follows redirects.
    /// </summary>
    static readonly HttpClient anonymous = new HttpClient { BaseAddress = http.BaseAddress };
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own ten-character tag that
    /// keeps its emails and names apart.
    /// </summary>
    readonly string run = Guid.NewGuid().ToString("N").Substring(0, 10);

    /// <summary>
    /// Form fields come as name, value pairs: Post(url, "email", e, "pass", p) sends
    /// email=e&amp;pass=p.
    /// </summary>
    static HttpResponseMessage Post(string url, params string[] form) =>
        http.PostAsync(url, new FormUrlEncodedContent(form.Chunk(2).Select(p => KeyValuePair.Create(p[0], p[1])))).Result;

    static string Get(string url) => http.GetAsync(url).Result.Content.ReadAsStringAsync().Result;

    /// <summary>
    /// Gives the login's redirect target, such as /teacher/teacher/42, or null when the site
    /// answers without a redirect.
    /// </summary>
    static string Login(string email, string pass) => Post("/Home/loginCheck", "email", email, "pass", pass).Headers.Location?.OriginalString;

    static string Admin() => Login("admin@university.example", "ADMIN_PASSWORD_PLACEHOLDER");

    /// <summary>
    /// Gives the first capture group, or an empty string when nothing matches.
    /// </summary>
    static string Find(string text, string pattern) => Regex.Match(text, pattern).Groups[1].Value;

    ////a teacher and a student of this run, their emails t+run and s+run
    void Register(string to, string name)
    {
        // to is /Home for self-registration or /Admin for the admin's forms; both accounts get the
        // password pw.
        Post(to + "/AddTeacher", "InputNameTeacher", "ada " + name, "InputEmailTeacher", "t" + run, "InputPassTeacher", "pw", "Gender", "Female");
        Post(to + "/AddStudent", "InputNameS", "alan " + name, "InputEmailS", "s" + run, "InputPassS", "pw");
    }

    ////the teacher's page and id, after a folder Notes and a file notes.bin in it
    (string page, string id) TeacherWithFile(byte[] bytes)
    {
        Register("/Home", "x");
        // The teacher's id is the trailing digits of the login redirect, and the login leaves the
        // teacher's cookie in http for the teacher actions.
        string id = Find(Login("t" + run, "pw"), @"(\d+)$");
        Post("/teacher/addFolder", "id", id, "name", "Notes");
        var file = new ByteArrayContent(bytes) { Headers = { ContentType = new("application/octet-stream") } };
        // folderId is read from the page after the folder exists; for a fresh teacher, Notes is
        // the only match.
        http.PostAsync("/teacher/uploadFile", new MultipartFormDataContent { { new StringContent(id), "id" },
            { new StringContent(Find(Get("/teacher/teacher/" + id), @"folderId=(\d+)")), "folderId" }, { file, "file", "notes.bin" } }).Wait();
        // The page is read again so that it carries the new fileId and folderId links.
        return (Get("/teacher/teacher/" + id), id);
    }

    [Fact]
    public void RegisteredNamesComeBackTitleCased()
    {
        Register("/Home", "lovelace");
        Admin();
        // Names entered in lower case must come back title-cased in the admin's JSON lists.
        Assert.Contains("\"name\":\"Ada Lovelace\",\"email\":\"t" + run, Get("/Admin/getAllTeachers"));
        Assert.Contains("\"name\":\"Alan Lovelace\",\"email\":\"s" + run + "\",\"password\":null", Get("/Admin/getAllStudents"));
    }

    [Fact]
    public void LoginRedirectsEachKindToItsPage()
    {
        Register("/Home", "x");
        Assert.Matches(@"^/teacher/teacher/\d+$", Login("t" + run, "pw"));
        string student = Login("s" + run, "pw");
        Assert.Matches(@"^/Student/studentAllTeachers/\d+$", student);
        Assert.Contains("<h1>Ada X</h1>", Get(Login("t" + run, "pw")));
        // The student's page, fetched under the teacher's login, must not show the student.
        Assert.DoesNotContain("Alan X", Get(student));
        Assert.Contains("<h1>Alan X</h1>", Get(Login("s" + run, "pw")));
        Assert.Contains("<h1>Admin</h1>", Get(Admin()));
        // A wrong password gets the login form back instead of a redirect.
        Assert.Contains("/Home/loginCheck", Post("/Home/loginCheck", "email", "t" + run, "pass", "wrong").Content.ReadAsStringAsync().Result);
    }

    [Fact]
    public void AdminAddsAndDeletesAccounts()
    {
        Admin();
        Register("/Admin", "x");
        string manage = Get("/Admin/Manage");
        string deleteTeacher = Find(manage, @"\(t" + run + @"\) <a href=""(/Admin/DeleteTeacher/\d+)");
        // Called without a login, the delete link must leave the teacher listed.
        anonymous.GetStringAsync(deleteTeacher).Wait();
        Assert.Contains("(t" + run + ")", Get("/Admin/Admin"));
        Get(deleteTeacher);
        Get(Find(manage, @"\(s" + run + @"\) <a href=""(/Admin/DeleteStudent/\d+)"));
        Assert.DoesNotContain(run, Get("/Admin/Admin"));
    }

    [Fact]
    public void EmailChecksAndNameSearches()
    {
        Register("/Home", run);
        Admin();
        foreach (string kind in new[] { "Teacher", "Student" })
        {
            Assert.Equal("\"*NOT AVAILABLE\"", Get("/Admin/checkEmail" + kind + "?input=admin@university.example"));
            // char.ToLower(kind[0]) + run gives t+run or s+run, the emails Register just created.
            Assert.Equal("\"*NOT AVAILABLE\"", Get("/Admin/checkEmail" + kind + "?input=" + char.ToLower(kind[0]) + run));
            Assert.Equal("\"*AVAILABLE\"", Get("/Admin/checkEmail" + kind + "?input=free" + run));
        }
        // The search must match although its case differs from the stored name.
        Assert.Contains("t" + run, Get("/Admin/getTeachersByName?name=ADA%20" + run));
        Assert.Contains("s" + run, Get("/Admin/getStudentsByName?name=aLaN%20" + run));
    }

    [Fact]
    public void TeacherKeepsFilesThatStudentDownloads()
    {
        byte[] bytes = { 0, 1, 2, 255, 10, 13 };
        var (page, id) = TeacherWithFile(bytes);
        string fileId = Find(page, @"fileId=(\d+)");
        // The student login replaces the teacher's cookie; the student's id comes from its
        // redirect.
        Assert.Contains("notes.bin", Get("/Student/teacherViewStudent?id=" + id + "&stId=" + Find(Login("s" + run, "pw"), @"(\d+)$")));
        Assert.Equal(bytes, http.GetByteArrayAsync("/Student/FileDownload?fileId=" + fileId).Result);
        Assert.DoesNotContain("notes.bin", anonymous.GetStringAsync("/teacher/teacher/" + id).Result);
        // Logs in as the teacher again, since the delete actions check the login against id.
        Login("t" + run, "pw");
        Get("/teacher/deleteFile?id=" + id + "&fileId=" + fileId);
        Assert.DoesNotContain("notes.bin", Get("/teacher/teacher/" + id));
        Get("/teacher/deleteFolder?id=" + id + "&folderId=" + Find(page, @"folderId=(\d+)"));
        Assert.DoesNotContain("Notes", Get("/teacher/teacher/" + id));
    }

    [Fact]
    public void DeletingTeacherTakesItsFiles()
    {
        var (page, id) = TeacherWithFile(new byte[] { 7 });
        Admin();
        Get("/Admin/DeleteTeacher/" + id);
        // Once the teacher is deleted, its file must download as an empty body.
        Assert.Empty(http.GetByteArrayAsync("/Student/FileDownload?fileId=" + Find(page, @"fileId=(\d+)")).Result);
    }
}
