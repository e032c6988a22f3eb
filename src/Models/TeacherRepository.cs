/*
 * Does all teacher, folder and file data access, each method sending one parameterized SQL
 * statement through ApplicationDataEntities. Folders and files are listed by teacher id. File
 * contents are stored in the teacherfile row itself and read back as a download. Logins work as
 * for students: an id of 0 from getUserId means the email and password match no teacher.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Npgsql;

namespace velmeLio.Models
{
    public class TeacherRepository : IteacherRepository
    {
        private ApplicationDataEntities entityDb = new ApplicationDataEntities();

        private static Teacher readTeacher(NpgsqlDataReader r)
        {
            // Positional reads that follow the id, name, email, password, gender order of both
            // teacher SELECTs.
            return new Teacher(r.GetInt32(0), r[1] as string, r[2] as string, r[3] as string, r[4] as string);
        }

        public bool checkLogin(String email, String password)
        {
            return this.getUserId(email, password) != 0;
        }

        public int getUserId(String email, String password)
        {
            return this.entityDb.query("SELECT id FROM teacher WHERE email = @p0 AND password = @p1", r => r.GetInt32(0), email, password).FirstOrDefault();
        }

        public Teacher getTeacherObj(int id)
        {
            return this.entityDb.query("SELECT id, name, email, password, gender FROM teacher WHERE id = @p0", readTeacher, id).FirstOrDefault();
        }

        public List<Folder> getTeacherFolders(int id)
        {
            // Only id and name are read, so teacherId stays 0 in these Folder objects.
            return this.entityDb.query("SELECT id, name FROM folder WHERE teacherid = @p0",
                r => new Folder { Id = r.GetInt32(0), name = r[1] as string }, id);
        }

        public List<teacherFile> getTeacherFiles(int id)
        {
            return this.entityDb.query("SELECT id, name, folderid FROM teacherfile WHERE teacherid = @p0",
                r => new teacherFile { Id = r.GetInt32(0), name = r[1] as string, folderId = r.GetInt32(2) }, id);
        }

        public List<Teacher> getAllTeachersList()
        {
            return this.entityDb.query("SELECT id, name, email, password, gender FROM teacher", readTeacher);
        }

        public bool uploadFile(HttpPostedFileBase file, int id, int folderId)
        {
            if (file == null)
            {
                // No upload gives false, and nothing is written.
                return false;
            }
            // The whole upload, ContentLength bytes, is read into memory before the insert.
            byte[] content = new BinaryReader(file.InputStream).ReadBytes(file.ContentLength);
            return this.entityDb.execute("INSERT INTO teacherfile (name, contenttype, content, folderid, teacherid) VALUES (@p0, @p1, @p2, @p3, @p4)",
                Path.GetFileName(file.FileName), file.ContentType, content, folderId, id) == 1;
        }

        public bool deleteFile(int fileid)
        {
            // True only when exactly one row was deleted.
            return this.entityDb.execute("DELETE FROM teacherfile WHERE id = @p0", fileid) == 1;
        }

        public FileResult FileDownload(int fileId)
        {
            // Gives null when no row has this id; the content column comes back as byte[], and the
            // stored name becomes the download's file name.
            return this.entityDb.query("SELECT content, contenttype, name FROM teacherfile WHERE id = @p0",
                r => new FileContentResult((byte[])r[0], r.GetString(1)) { FileDownloadName = r.GetString(2) }, fileId).FirstOrDefault();
        }

        public bool addTeacher(Teacher teacherObj)
        {
            return this.entityDb.execute("INSERT INTO teacher (name, email, password, gender) VALUES (@p0, @p1, @p2, @p3)",
                teacherObj.name, teacherObj.email, teacherObj.password, teacherObj.gender) == 1;
        }

        ////the folders and files go too (ON DELETE CASCADE)
        public void DeleteTeacher(int id)
        {
            this.entityDb.execute("DELETE FROM teacher WHERE id = @p0", id);
        }

        public void addFolder(Folder folder)
        {
            this.entityDb.execute("INSERT INTO folder (name, teacherid) VALUES (@p0, @p1)", folder.name, folder.teacherId);
        }

        ////the files go too (ON DELETE CASCADE)
        public void deleteFolder(int folderId)
        {
            this.entityDb.execute("DELETE FROM folder WHERE id = @p0", folderId);
        }
    }
}
