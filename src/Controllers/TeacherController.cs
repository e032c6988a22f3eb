/*
 * Serves a teacher's page of folders and files and the actions that add or delete them, each
 * handing its ids to the injected repository and then redirecting back to the page. Before any
 * action runs, OnActionExecuting compares the login name with the id, so every action here must
 * take a parameter named id.
 */
using velmeLio.Models;
using System.Web;
using System.Web.Mvc;

namespace velmeLio.Controllers
{
    public class TeacherController : Controller
    {
        IteacherRepository teacherRepo;

        public TeacherController(IteacherRepository repoT)
        {
            this.teacherRepo = repoT;
        }

        ////only the teacher logged in acts for the id
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // For id 42 only the login name teacher42 passes; setting Result keeps the action from
            // running and answers 401.
            if (User.Identity.Name != "teacher" + filterContext.ActionParameters["id"])
            {
                filterContext.Result = new HttpUnauthorizedResult();
            }
        }

        ////main page of the teacher with the folders and files
        public ActionResult teacher(int id)
        {
            // The view gets the Teacher as its model and the folders and files through ViewBag; an
            // unknown id gives a null model.
            ViewBag.Folders = this.teacherRepo.getTeacherFolders(id);
            ViewBag.Files = this.teacherRepo.getTeacherFiles(id);
            return View(this.teacherRepo.getTeacherObj(id));
        }

        [HttpPost]
        public ActionResult addFolder(int id, string name)
        {
            Folder folder = new Folder();
            folder.name = name;
            folder.teacherId = id;
            this.teacherRepo.addFolder(folder);
            // Id fills the {id} segment of the Default route, giving /teacher/teacher/42.
            return RedirectToAction("teacher", "teacher", new { Id = id });
        }

        public ActionResult deleteFolder(int id, int folderId)
        {
            this.teacherRepo.deleteFolder(folderId);
            return RedirectToAction("teacher", "teacher", new { Id = id });
        }

        [HttpPost]
        public ActionResult uploadFile(HttpPostedFileBase file, int id, int folderId)
        {
            this.teacherRepo.uploadFile(file, id, folderId);
            return RedirectToAction("teacher", "teacher", new { Id = id });
        }

        public ActionResult deleteFile(int id, int fileId)
        {
            this.teacherRepo.deleteFile(fileId);
            return RedirectToAction("teacher", "teacher", new { Id = id });
        }
    }
}
