/*
 * Declares the contract for teacher data access: checking credentials and getting an id from them,
 * fetching, adding, deleting and listing teachers, and managing their folders and files using
 * ASP.NET MVC request and result types.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;

namespace velmeLio.Models
{
    public interface IteacherRepository
    {
        bool checkLogin(String email, String password);
        int getUserId(String email, String password);
        Teacher getTeacherObj(int id);
        List<Folder> getTeacherFolders(int id);
        List<teacherFile> getTeacherFiles(int id);
        List<Teacher> getAllTeachersList();
        /// <summary>
        /// Takes the posted file, a teacher id and a folder id, and reports the outcome as a bool.
        /// </summary>
        bool uploadFile(HttpPostedFileBase file, int id, int folderId);
        bool deleteFile(int fileid);
        /// <summary>
        /// Returns an MVC FileResult, so callers of this contract depend on System.Web.Mvc.
        /// </summary>
        FileResult FileDownload(int fileId);
        bool addTeacher(Teacher teacherObj);
        void DeleteTeacher(int id);
        void addFolder(Folder folder);
        void deleteFolder(int folderId);
    }
}
