/*
 * Admin-only controller that lists, adds and deletes teachers and students through the two
 * injected repositories, and answers JSON lookups. The add actions read raw request fields,
 * title-case the name, store the record and redirect to Admin, while the deletes redirect to
 * Manage. The JSON actions either test an email against the reserved admin address and the
 * existing records, or copy records into new objects whose password is null before serializing
 * them.
 */
using velmeLio.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Globalization;
using Ninject;
using Ninject.Modules;
using Ninject.Syntax;

namespace velmeLio.Controllers
{
    /// <summary>
    /// Only the user named "admin" passes; HomeController.loginCheck sets that cookie name for the
    /// admin login.
    /// </summary>
    [Authorize(Users = "admin")]
    public class AdminController : Controller
    {
        /// <summary>
        /// Both repositories arrive through the constructor, matching the interface bindings in
        /// NinjectWebCommon.RegisterServices.
        /// </summary>
        IteacherRepository teacherRepo;
        IstudentRepository studentRepo;

        public AdminController(IteacherRepository repoT, IstudentRepository repoS)
        {
            teacherRepo = repoT;
            studentRepo = repoS;
        }

        public ActionResult Admin()
        {
            // Admin and Manage load the same two full lists into ViewBag; they differ only in the
            // view rendered.
            ViewBag.Teachers = this.teacherRepo.getAllTeachersList();
            ViewBag.Students = this.studentRepo.getAllStudentsList();
            return View();
        }

        public ActionResult Manage()
        {
            ViewBag.Teachers = this.teacherRepo.getAllTeachersList();
            ViewBag.Students = this.studentRepo.getAllStudentsList();
            return View();
        }

        ////Add Teacher Function after taking info through form
        [HttpPost]
        public ActionResult AddTeacher()
        {
            Teacher teach = new Teacher();
            // Request[...] looks the key up across query string, form, cookies and server
            // variables, while the gender below comes from the posted form only.
            String tName = Request["InputNameTeacher"];
            String tEmail = Request["InputEmailTeacher"];
            String tPass = Request["InputPassTeacher"];
            String tGender = Request.Form["Gender"];
            ////make the Name in TitleCase
            TextInfo info = new CultureInfo("en-US", false).TextInfo;
            // Lower-casing first matters because ToTitleCase leaves all-capital words unchanged:
            // "JOHN smith" becomes "john smith" and then "John Smith".
            tName = info.ToTitleCase(info.ToLower(tName));
            teach.name = tName;
            teach.email = tEmail;
            teach.password = tPass;
            teach.gender = tGender;
            // No duplicate-email check happens here; it relies on the page calling
            // checkEmailTeacher first.
            this.teacherRepo.addTeacher(teach);
            return RedirectToAction("Admin");
        }

        ////Add Student Function after taking info through form
        [HttpPost]
        public ActionResult AddStudent()
        {
            Student stud = new Student();
            String sName = Request["InputNameS"];
            String sEmail = Request["InputEmailS"];
            String sPass = Request["InputPassS"];
            ////make the Name in TitleCase
            TextInfo info = new CultureInfo("en-US", false).TextInfo;
            // Same normalisation as for teachers, so name searches in getStudentsByName compare
            // like with like.
            sName = info.ToTitleCase(info.ToLower(sName));
            stud.name = sName;
            stud.email = sEmail;
            stud.password = sPass;
            this.studentRepo.addStudent(stud);
            return RedirectToAction("Admin");
        }

        ////deletes the student
        public ActionResult DeleteStudent(int id)
        {
            this.studentRepo.deleteStudent(id);
            // Both deletes return to Manage, the page that lists records for removal.
            return RedirectToAction("Manage");
        }

        ////deletes the teacher
        public ActionResult DeleteTeacher(int id)
        {
            this.teacherRepo.DeleteTeacher(id);
            return RedirectToAction("Manage");
        }

        ////checks email for teacher
        public JsonResult checkEmailTeacher(string input)
        {
            // The admin login address is always reported as taken, so no teacher or student can
            // register with it.
            if (input == "admin@university.example")
            {
               return Json("*NOT AVAILABLE", JsonRequestBehavior.AllowGet);
            }
            else
            {
                List<Teacher> teachers = this.teacherRepo.getAllTeachersList();
                foreach (Teacher t in teachers)
                {
                    // Exact, case-sensitive comparison over the full list; the first match ends
                    // the scan.
                    if (t.email == input)
                    {
                        return Json("*NOT AVAILABLE", JsonRequestBehavior.AllowGet);
                    }
                }
                // AllowGet is required because MVC refuses to return JSON to a GET request
                // otherwise.
                return Json("*AVAILABLE", JsonRequestBehavior.AllowGet);
            }
        }
        
        ////checks email for student
        public JsonResult checkEmailStudent(string input)
        {
            if (input == "admin@university.example")
            {
                return Json("*NOT AVAILABLE", JsonRequestBehavior.AllowGet);
            }
            else
            {
                // Only student emails are checked here, so an address held by a teacher is still
                // reported available for a student.
                List<Student> students = this.studentRepo.getAllStudentsList();
                foreach (Student s in students)
                {
                    if (s.email == input)
                    {
                        return Json("*NOT AVAILABLE", JsonRequestBehavior.AllowGet);
                    }
                }
                return Json("*AVAILABLE", JsonRequestBehavior.AllowGet);
            }
        }

        ////get teachers by name
        public JsonResult getTeachersByName(string name)
        {
            TextInfo info = new CultureInfo("en-US", false).TextInfo;
            ////make the Name in TitleCase
            name = info.ToLower(name);
            // The search term is normalised the way stored names were, so "jane DOE" matches a
            // stored "Jane Doe".
            name = info.ToTitleCase(name);
            List<Teacher> matches = new List<Teacher>();
            ////get teacher's details
            List<Teacher> teachers = this.teacherRepo.getAllTeachersList();
            ////find exact match against name
            foreach (Teacher t in teachers)
            {
                if (t.name == name)
                {
                    // A copy with a null password is returned, so the stored password never
                    // appears in the JSON.
                    matches.Add(new Teacher(t.Id, t.name, t.email, null, t.gender));
                }
            }
            ////return them in Json format
            return Json(matches, JsonRequestBehavior.AllowGet);
        }

        ////get students by name
        public JsonResult getStudentsByName(string name)
        {
            TextInfo info = new CultureInfo("en-US", false).TextInfo;
            ////make the Name in TitleCase
            name = info.ToLower(name);
            name = info.ToTitleCase(name);
            List<Student> matches = new List<Student>();
            ////get student's details
            List<Student> students = this.studentRepo.getAllStudentsList();
            ////find exact match against name
            foreach (Student s in students)
            {
                if (s.name == name)
                {
                    // As with teachers, the password is dropped from each returned match.
                    matches.Add(new Student(s.Id, s.name, s.email, null));
                }
            }
            ////return them in Json format
            return Json(matches, JsonRequestBehavior.AllowGet);
        }

        public JsonResult getAllStudents()
        {
            List<Student> students = this.studentRepo.getAllStudentsList();
            List<Student> arr = new List<Student>();

            ////re-initalizing each time because previous are saved by reference
            Student stud;
            foreach (Student s in students)
            {
                // A fresh object per record keeps the password out of the serialized output while
                // the repository objects stay unchanged.
                stud = new Student(s.Id, s.name, s.email, null);
                arr.Add(stud);
            }
            return Json(arr, JsonRequestBehavior.AllowGet);         
        }

        public JsonResult getAllTeachers()
        {
            List<Teacher> teachers = this.teacherRepo.getAllTeachersList();
            List<Teacher> arr = new List<Teacher>();

            ////re-initalizing each time because previous are saved by reference
            Teacher tea;
            foreach (Teacher t in teachers)
            {
                // Teachers are copied the same way, keeping gender and nulling the password.
                tea = new Teacher(t.Id, t.name, t.email, null, t.gender);
                arr.Add(tea);
            }
            return Json(arr, JsonRequestBehavior.AllowGet);
        }
    }
}
