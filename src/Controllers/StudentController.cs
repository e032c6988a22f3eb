/*
 * Serves the student pages: a list of all teachers, one teacher's folders and files, and file
 * downloads. Each page compares the signed-in identity name with "student" plus the requested
 * student id. Data comes from the injected repositories.
 */
using velmeLio.Models;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Ninject;
using Ninject.Modules;
using Ninject.Syntax;

namespace velmeLio.Controllers
{
    public class StudentController : Controller
    {
        ////This will link to the Db
        private ApplicationDataEntities entityDb = new ApplicationDataEntities();

        IteacherRepository teacherRepo;
        IstudentRepository studentRepo;

        public StudentController(IteacherRepository repoT, IstudentRepository repoS)
        {
            this.teacherRepo = repoT;
            this.studentRepo = repoS;
        }

        ////main index page for student 
        public ActionResult student()
        {
            return View();
        }

        public ActionResult teacherViewStudent(int id, int stId)
        {
            // With stId 12 the signed-in name must be "student12", or a 401 result is returned;
            // the teacher id itself is not checked.
            if (User.Identity.Name != "student" + stId)
            {
                return new HttpUnauthorizedResult();
            }
            Teacher teach = this.teacherRepo.getTeacherObj(id);
            ViewBag.Folders = this.teacherRepo.getTeacherFolders(id);
            ViewBag.Files = this.teacherRepo.getTeacherFiles(id);
            // The current student is passed alongside the teacher so the view can show both.
            ViewBag.currStudent = this.studentRepo.getStudentObj(stId);
            return View(teach);
        }

        public ActionResult studentAllTeachers(int id)
        {
            // Only the student whose id is in the request may see this list; any other user gets a
            // 401.
            if (User.Identity.Name != "student" + id)
            {
                return new HttpUnauthorizedResult();
            }
            Student stud = this.studentRepo.getStudentObj(id);
            ViewBag.Teachers = this.teacherRepo.getAllTeachersList();
            return View(stud);
        }

        ////Download will be called from here through the TeacherRepository Class
        [Authorize]
        public FileResult FileDownload(int fileId)
        {
            // Any signed-in user may download any file id; the repository builds the FileResult.
            return this.teacherRepo.FileDownload(fileId);
        }
    }
}
