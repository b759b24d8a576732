/*
 * Adds DataTable-level save and validation on top of Cls_PhanQuyen_User. doSAVE walks the pending
 * changes of an edited table and, for each row's RowState, fills a fresh Cls_PhanQuyen_User and
 * calls doUpdate, doInsert or doDelete. doCHECK throws on an added row whose UserName already
 * exists, so running it before doSAVE stops a batch before anything is written.
 */
using System;
using System.Data;
using Library.Business;

namespace Library.Controller
{
   public class Controller_PhanQuyen_User:Library.Business.Cls_PhanQuyen_User
    {
       public const string str_NameTable_Description = "Dách sách thành viên";
       public const string str_Key_Description = "UserName";

       /// <summary>
       /// Hidden is not copied, so an inserted row always sends Hidden false. A DBNull NhomSuDung
       /// makes Convert.ToInt32 throw.
       /// </summary>
       private static void setPhanQuyen_User(ref Library.Business.Cls_PhanQuyen_User PhanQuyen_User, DataRow dr)
       {
           PhanQuyen_User.UserName = dr[Cls_PhanQuyen_User.fn_UserName].ToString();
           PhanQuyen_User.Password = dr[Cls_PhanQuyen_User.fn_Password].ToString();
           PhanQuyen_User.HoTen = dr[Cls_PhanQuyen_User.fn_HoTen].ToString();           
           PhanQuyen_User.NhomSuDung = Convert.ToInt32(dr[Cls_PhanQuyen_User.fn_NhomSuDung]);           
       }        
       public static bool doSAVE(DataTable dtData)
       {
           try
           {

               // Returns false when there are no pending changes; only the copies from GetChanges
               // are walked, so dtData keeps its RowStates.
               if (dtData.GetChanges() == null)
                   return false;
               foreach (DataRow dr in dtData.GetChanges().Rows)
               {
                   Library.Business.Cls_PhanQuyen_User _PhanQuyen_User = new Library.Business.Cls_PhanQuyen_User();
                   switch (dr.RowState)
                   {
                       case DataRowState.Modified:
                           setPhanQuyen_User(ref _PhanQuyen_User, dr);
                           // The original UserName is used so that a renamed row still finds its
                           // stored row.
                           _PhanQuyen_User.UserName_find = dr[Cls_PhanQuyen_User.fn_UserName, DataRowVersion.Original].ToString();
                           _PhanQuyen_User.doUpdate();
                           break;
                       case DataRowState.Added:
                           setPhanQuyen_User(ref _PhanQuyen_User, dr);
                           _PhanQuyen_User.doInsert();
                           break;
                       case DataRowState.Deleted:
                           // Only the Original version of a deleted row can be read, which is why
                           // setPhanQuyen_User is skipped here.
                           _PhanQuyen_User.UserName_find = dr["UserName", DataRowVersion.Original].ToString();
                           _PhanQuyen_User.doDelete();
                           break;
                   }
               }
               return true;

           }
           catch
           {
               // Every exception is replaced by this fixed message. A failed doDelete returns -1
               // instead of throwing, so it never reaches this handler.
               throw new System.Exception("Quá trình lưu dữ liệu bị lỗi, xin vui lòng kiểm tra lại. \r -> Click nút [nạp lại dữ liệu] để nhập lại !");
           }
       }
       /// <summary>
       /// Checkkey
       /// </summary>
       /// <param name="dtData"></param>
      public static void doCHECK(DataTable dtData)
       {
           if (dtData.GetChanges() == null)
               return;
           DataRowCollection drc = dtData.GetChanges().Rows;
           foreach (DataRow dr in drc)
           {
               // A deleted row's current values cannot be read, so it is skipped.
               if (dr.RowState == DataRowState.Deleted)
                   continue;
               string col_UserName=dr[Cls_PhanQuyen_User.fn_UserName].ToString();
               if (dr.RowState == DataRowState.Added)
               {
                   // Only the database is checked, so two added rows with the same new UserName
                   // both pass.
                   if (Library.Business.Cls_PhanQuyen_User.Exits_Key(col_UserName))
                       throw new Exception(Controller_Common.ThongBaoNhapBiTrung(Cls_PhanQuyen_User.fn_UserName ,col_UserName));
               }           
           }

       }
    
    }
}
