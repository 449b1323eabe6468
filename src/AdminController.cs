/*
 * Provides the admin area over the bpDatabaseEntities context: sign-in, sign-out, and creating,
 * listing, searching, editing and deleting Post rows. VerifyLogin compares the submitted
 * credentials with the admins table. On a match it stores the admin's ID in Session["UserID"] and
 * issues a forms-authentication cookie. loggedin reads that session key, and most page and post
 * actions redirect to Login when it is missing. Logout clears both the session and the cookie, and
 * each controller instance owns one context that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace brivivan.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// One context serves the whole controller instance; every action reads and writes through
        /// it, and Dispose releases it.
        /// </summary>
        bpDatabaseEntities db = new bpDatabaseEntities();       
        /// <summary>
        /// A user who is already signed in gets the Panel view rendered directly, with no redirect.
        /// </summary>
        public ActionResult Login()
        {
            ViewBag.error = "";
            if (Session["UserID"] == null)
                return View();
            else
                return View("Panel");
        }

        /// <summary>
        /// Credentials are checked only while no session user exists. An unknown username and a
        /// wrong password give the same error text, so the response does not reveal which part
        /// failed.
        /// </summary>
        public ActionResult VerifyLogin(admin a)
        {
            ViewBag.error = "";
            if (Session["UserID"] == null)
            {
                // FirstOrDefault yields null when no admin has that username, which the else
                // branch below handles.
                var userobj = db.admins.Where(u => u.username.Equals(a.username)).FirstOrDefault();
                if (userobj != null)
                {
                    if (userobj.password.Equals(a.password))
                    {
                        // The session key is what loggedin checks, and the cookie is what
                        // [Authorize] actions in HomeController check, so both must be set for
                        // full access.
                        Session["UserID"] = userobj.ID;
                        FormsAuthentication.SetAuthCookie(userobj.username, false);
                        return Redirect("Panel");
                    }
                    else
                    {
                        ViewBag.error = "Invalid Username/Password!";
                        return View("Login");
                    }
                }
                else
                {
                    ViewBag.error = "Invalid Username/Password!";
                    return View("Login");
                }
            }
            else
                return RedirectToAction("Panel");
        }

        public ActionResult Logout()
        {
            Session.Clear();
            // Clear empties the stored values, Abandon ends the session itself, and SignOut
            // removes the authentication cookie.
            Session.Abandon();
            FormsAuthentication.SignOut();
            return RedirectToAction("Login");
        }

        public ActionResult Panel()
        {
            if (loggedin())
                return View();
            else
                return RedirectToAction("Login");
        }

        public ActionResult CreatePost()
        {
            if (loggedin())
                return View();
            else
                return RedirectToAction("Login");
        }

        public ActionResult Posts()
        {
            if (loggedin())
            {
                var posts = db.Posts.ToList();
                return View(posts);
            }
            else
                return RedirectToAction("Login");
        }

        /// <summary>
        /// Returns, as JSON and for GET requests, the posts whose Title contains key.
        /// </summary>
        public JsonResult Search(string key)
        {
            var posts = db.Posts.Where(z => z.Title.Contains(key)).ToList();
            // Each match is copied into a new Post holding only ID, attachment, AuthorID, Content
            // and Title, so only those values carry data in the serialized result.
            List<Post> retposts = new List<Post>();
            foreach (var p in posts)
            {
                Post np = new Post();
                np.ID = p.ID;
                np.attachment = p.attachment;
                np.AuthorID = p.AuthorID;
                np.Content = p.Content;
                np.Title = p.Title;
                retposts.Add(np);
            }
            return Json(retposts, JsonRequestBehavior.AllowGet);
        }

        public ActionResult SearchPosts()
        {
            if (loggedin())
                return View();
            else
                return RedirectToAction("Login");
        }

        public ActionResult AddPost(Post p)
        {
            if (!loggedin())
                return RedirectToAction("Login");
            // Each non-empty upload is saved under ~/Files with a GUID prefix, so files with the
            // same name do not overwrite one another. p.attachment is reassigned for every file,
            // so with a.pdf and b.png uploaded it ends up pointing at the b.png copy.
            for (int i = 0; i < Request.Files.Count; i++)
            {
                var file = Request.Files[i];
                if (file == null || file.ContentLength == 0)
                    continue;
                var fileName = Guid.NewGuid().ToString("N") + "_" + Path.GetFileName(file.FileName);
                file.SaveAs(Server.MapPath("~/Files/" + fileName));
                p.attachment = "Files\\"+fileName;
            }
            p.AuthorID = 1;
            db.Posts.Add(p);
            db.SaveChanges();
            return RedirectToAction("Posts");
        }

        public ActionResult EditPost(int id)
        {
            if (!loggedin())
                return RedirectToAction("Login");
            var data = db.Posts.Find(id);
            if (data == null)
                return HttpNotFound();
            return View(data);
        }

        public ActionResult UpdatePost(int id, Post p)
        {
            if (!loggedin())
                return RedirectToAction("Login");
            // Only Title and Content are copied from the submitted form; every other stored field
            // keeps its current value.
            var article = db.Posts.Find(id);
            if (article == null)
                return HttpNotFound();
            article.Title = p.Title;
            article.Content = p.Content;
            db.SaveChanges();
            return RedirectToAction("Posts");
        }

        public ActionResult DeletePost(int id)
        {
            if (!loggedin())
                return RedirectToAction("Login");
            var article = db.Posts.Find(id);
            if (article == null)
                return HttpNotFound();
            db.Posts.Remove(article);
            db.SaveChanges();
            return RedirectToAction("Posts");
        }        
        
        /// <summary>
        /// First throws when no admin has that username, and the catch leaves avail false. The
        /// result is therefore true exactly when the username already exists.
        /// </summary>
        public JsonResult CheckUserName(string UserName)
        {
            bool avail = false;
            try
            {
                var userobj = db.admins.First(z => z.username.Equals(UserName));
                if (null != userobj)
                {
                    avail = true;
                }
            }
            catch (Exception)
            {                
               
            }
            return Json(avail, JsonRequestBehavior.AllowGet);            
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                db.Dispose();
            base.Dispose(disposing);
        }
        /// <summary>
        /// Reads only the session key set by VerifyLogin and does not consult the forms cookie.
        /// </summary>
        public bool loggedin()
        {
            if (Session["UserID"] == null)
                return false;
            else
                return true;
        }
    }
}
