/*
 * Forwards calls to the HanPhotoApp singleton. Run first initializes the instance with the
 * optional culture name and runs it only when that succeeds, otherwise returning false; error
 * queries and teardown pass straight through.
 */
using System;
using System.Windows;

namespace HanPhoto
{    
    public sealed class Api
    {
        public bool Run(String pathName, String appName, Window ownerAppName, string cultureName = null)
        {
            Boolean ret = false;           

            if (HanPhotoApp.Instance.InitInstance(cultureName))
            {
                ret = HanPhotoApp.Instance.Run(pathName, appName, ownerAppName);
            }
             
            return ret;
        }

        public int GetPhotoError()
        {
            return HanPhotoApp.Instance.GetPhotoError();
        }       

         public void DestroyPhoto()
         {
             HanPhotoApp.Instance.DestroyPhoto();
         }  
    }
}
