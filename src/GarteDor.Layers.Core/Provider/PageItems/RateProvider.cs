/*
 * Reads the average rating of a page and records a new rating through stored procedures on the
 * inherited Database.
 */
using System;
using GarteDor.Layers.Entity.General;
using GarteDor.Layers.Entity.PageItems.Rates;

namespace GarteDor.Layers.Core.Provider.PageItems
{
   public class RateProvider : Provider
   {
      public RateProvider()
         : base()
      {
         this.SetDefaultConnection();
      }

      public decimal selectRateAvarageByPage(GarteDor.Layers.Entity.General.Page page)
      {
         Database.clear();
         Database.addParameter("@page_guid", page.Guid);
         System.Data.DataTable dtable = Database.executeQuery("SU_selectRateAvarageByPage");
         Database.close();

         // A DBNull value prints as an empty string, so a null average returns -1 as a marker.
         // Otherwise the unboxing cast needs the column to come back as decimal, and Rows[0] must
         // exist.
         if (!string.IsNullOrEmpty(dtable.Rows[0][0].ToString()))
            return (decimal)dtable.Rows[0][0];
         else
            return -1;
      }

      public void insertRate(Page page, Rate rate)
      {
         Database.clear();
         Database.addParameter("@pageGuid", page.Guid);
         Database.addParameter("@value", rate.Value);
         Database.addParameter("@ip", rate.IP);
         Database.addParameter("@typeID", rate.TypeID);
         // The affected-row count returned here is discarded.
         Database.executeNonQuery("SU_insertRate");
         Database.close();
      }
   }
}
