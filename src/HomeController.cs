/*
 * Serves the public-facing pages, reading Post rows through a per-controller context and rendering
 * views: the home list, a single article, an article list, and several static pages that only set
 * ViewBag.Message. Most actions carry [Authorize], so they need the forms-authentication cookie
 * that is set at admin sign-in. Index and ViewHighlights are open to any visitor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace brivivan.Controllers
{
    public class HomeController : Controller
    {
        bpDatabaseEntities db = new bpDatabaseEntities();
        ///-------------------------------- 
        /// 
        /// Default
        /// 
        /// ------------------------------


        public ActionResult Index()
        {
            // Loads every post, with no filtering or paging.
            var articles = db.Posts.ToList();
            return View(articles);
        }

        ///-------------------------------- 
        /// 
        /// Article View and List.
        /// 
        /// ------------------------------


        [Authorize]
        public ActionResult ViewArticle(string id)
        {
            ViewBag.Message = "View Article";

            // The id arrives as a string. A value such as "abc" fails to parse and gives a 404,
            // while "12" looks up the post whose key is 12.
            if (!int.TryParse(id, out int intId))
                return HttpNotFound();

            var article = db.Posts.Find(intId);
            if (article == null)
                return HttpNotFound();

            return View(article);
        }

        ///-------------------------------- 
        /// 
        /// Article List
        /// 
        /// ------------------------------

        [Authorize]
        public ActionResult Articles()
        {
            ViewBag.Message = "Articles";

            

            var articles = db.Posts.ToList();

            return View(articles);
        }

        /// --------------------------------
        /// Stats

        [Authorize]
        public ActionResult Stats()
        {
            ViewBag.Message = "Stats";

            return View();
        }
        /// -------------------------------------------
        /// 
        /// PSL Menu Items
        /// 
        /// -------------------------------------------
        /// 
        /// Standings
        /// 
        [Authorize]
        public ActionResult Standings()
        {
            ViewBag.Message = "Standings";

            return View();
        }
              
        [Authorize]
        public ActionResult Highlights()
        {
            ViewBag.Message = "Highlights";

            return View();
        }

       
        /// <summary>
        /// Unlike Highlights, this action has no [Authorize], so it renders without sign-in.
        /// </summary>
        public ActionResult ViewHighlights()
        {
            ViewBag.Message = "View Highlights";

            return View();
        }

        /// -------------------------------------------
        /// 
        /// Standard Menu
        /// 
        /// -------------------------------------------
        /// 
        /// About Us
        ///         
        [Authorize]
        public ActionResult About()
        {
            ViewBag.Message = "Your application description page.";

            return View();
        }

        /// 
        /// Contact Us
        /// 
        [Authorize]
        public ActionResult Contact()
        {
            ViewBag.Message = "Your contact page.";

            return View();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the context that was created with this controller instance.
            if (disposing)
                db.Dispose();
            base.Dispose(disposing);
        }

    }
}
