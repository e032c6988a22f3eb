/*
 * Public entry controller that serves the index and registration pages, registers teachers and
 * students, and logs users in. loginCheck tries teacher credentials, then student credentials,
 * then the admin address with a password from app settings. On success it sets a
 * forms-authentication cookie named "teacher"+id, "student"+id or "admin". StudentController and
 * AdminController compare these names against the current user.
 */
using velmeLio.Models;
using System.Web.Mvc;
using System.Globalization;
using System.Configuration;
using System.Web.Security;

using Ninject;
using Ninject.Modules;
using Ninject.Syntax;

namespace velmeLio.Controllers
{
    public class HomeController : Controller
    {
        ////these are the member variables
        private IteacherRepository teacherRepo;
        private IstudentRepository studentRepo;

        public HomeController(IteacherRepository repoT, IstudentRepository repoS)
        {
            this.teacherRepo = repoT;
            this.studentRepo = repoS;
        }

        ////main index page for welcome
        public ActionResult Index()
        {
            return View();
        }

        ////registration page for both student and teacher
        public ActionResult Register()
        {
            return View();
        }

        ////to check login from the login page
        public ActionResult loginCheck()
        {
            string eMail = Request["email"];
            string passW = Request["pass"];
            // Teachers are checked first, so credentials valid in both repositories log in as a
            // teacher.
            if (teacherRepo.checkLogin(eMail, passW))
            {
                int id = teacherRepo.getUserId(eMail, passW);
                // An id of 0 counts as no user: no cookie is set and the index view is shown
                // again.
                if (id != 0)
                {
                    // For id 7 the identity name becomes "teacher7"; false makes the cookie last
                    // only for the browser session.
                    FormsAuthentication.SetAuthCookie("teacher" + id, false);
                    return RedirectToAction("teacher", "teacher", new { Id = id });
                }
                else
                {
                    return View("~/Views/Home/Index.cshtml");
                }
            }
            else if (studentRepo.checkLogin(eMail, passW))
            {
                int id = studentRepo.getUserId(eMail, passW);
                if (id != 0)
                {
                    FormsAuthentication.SetAuthCookie("student" + id, false);
                    // StudentController.studentAllTeachers lets the request through only if this
                    // identity name equals "student" plus the same id.
                    return RedirectToAction("studentAllTeachers", "Student", new { Id = id });
                }
                else
                {
                    return View("~/Views/Home/Index.cshtml");
                }
            }
            else if (eMail == "admin@university.example" && passW == ConfigurationManager.AppSettings["adminPassword"])
            {
                FormsAuthentication.SetAuthCookie("admin", false);
                return RedirectToAction("Admin", "Admin");
            }
            else
            {
                // A failed login renders the index view directly, with no redirect or message.
                return View("~/Views/Home/Index.cshtml");
            }

        }

        /// <summary>
        /// No Authorize attribute, so anyone can register; it builds records like
        /// AdminController.AddTeacher but returns to Index.
        /// </summary>
        [HttpPost]
        public ActionResult AddTeacher()
        {
            Teacher teach = new Teacher();
            string tName = Request["InputNameTeacher"];
            string tEmail = Request["InputEmailTeacher"];
            string tPass = Request["InputPassTeacher"];
            string tGender = Request.Form["Gender"];
            ////make the Name in TitleCase
            TextInfo info = new CultureInfo("en-US", false).TextInfo;
            tName = info.ToTitleCase(info.ToLower(tName));
            teach.name = tName;
            teach.email = tEmail;
            teach.password = tPass;
            teach.gender = tGender;
            this.teacherRepo.addTeacher(teach);
            return RedirectToAction("Index");
        }

        [HttpPost]
        public ActionResult AddStudent()
        {
            Student stud = new Student();
            string sName = Request["InputNameS"];
            string sEmail = Request["InputEmailS"];
            string sPass = Request["InputPassS"];
            ////make the Name in TitleCase
            TextInfo info = new CultureInfo("en-US", false).TextInfo;
            // Lower-case then title-case, so "MARY ann" is stored as "Mary Ann".
            sName = info.ToTitleCase(info.ToLower(sName));
            stud.name = sName;
            stud.email = sEmail;
            stud.password = sPass;
            this.studentRepo.addStudent(stud);
            return RedirectToAction("Index");
        }
    }
}
