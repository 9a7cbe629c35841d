/*
 * ScreenshotData pairs a file path with a texture and sprite that are loaded lazily, and two
 * entries compare equal by path. MobileScreenshotManager captures screenshots in two ways:
 * synchronously from a list of cameras, or from the whole screen in a coroutine at end of frame.
 * It writes each capture as JPG, or as PNG when the path contains "png", into a folder named after
 * the product, and an Update countdown limits how often captures can run. Show rescans that
 * folder, merges the sorted paths into dataList and hands the list to the scroll view; Hide closes
 * the view. The manager is found in the scene or, on first access, instantiated from a Resources
 * prefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace MobileScreenshot
{
    [Serializable]
    public class ScreenshotData
    {
        /// <summary>
        /// Set by TextureToFile after a capture or by Load from disk; Dispose destroys it together
        /// with the sprite.
        /// </summary>
        public Texture2D tex;
        public Sprite sprite;

        public string path;
        public ScreenshotData( )
        {
        }
        public ScreenshotData( string filePath )
        {
            path = filePath;
        }
        /// <summary>
        /// Shared entry with a null path; IsNullOrEmpty reports it as empty, and the scroll view
        /// returns it when it has no data.
        /// </summary>
        public static ScreenshotData Empty = new ScreenshotData();

        public string shotFileName
        {
            get
            {
                // Keeps the text after the last separator, so "a/b/c.jpg" gives "c.jpg"; a path
                // with no separator is returned whole.
                int index = path.LastIndexOf( MobileScreenshotManager.FolderSeparatedStr( ) );
                if( index != -1 )
                {
                    return path.Substring( index + 1 );
                }
                return path;
            }

        }

        /// <summary>
        /// The cached sprite is reused only while it still wraps the current texture. Otherwise
        /// Load returns null when the path is empty or the file is gone, even if a texture is
        /// cached. If the file exists, it reads the file into tex when tex is null and builds a
        /// sprite that covers the whole texture, with its pivot at the centre.
        /// </summary>
        public Sprite Load( MobileScreenshotManager manager )
        {
            // Once Dispose has destroyed both objects, Unity's overloaded null checks report them
            // as null, so the next call reads the file again.
            if( sprite != null && sprite.texture == tex )
            {
                return sprite;
            }

            if( string.IsNullOrEmpty( path ) || File.Exists( path ) == false )
            {
                return null;
            }
            if( tex == null )
            {
                tex = LoadTextureByIO( path, manager.screenshotInitSize );
            }
            if( tex != null )
            {
                sprite = Sprite.Create( tex, new Rect( 0, 0, tex.width, tex.height ), Vector2.one * 0.5f );
            }
            return sprite;
        }

        private static Texture2D LoadTextureByIO( string path, Vector2 size )
        {
            FileStream fileStream = new FileStream( path, FileMode.Open, FileAccess.Read );
            fileStream.Seek( 0, SeekOrigin.Begin );
            byte[ ] bytes = new byte[fileStream.Length];
            fileStream.Read( bytes, 0, (int)fileStream.Length );
            fileStream.Close( );
            fileStream.Dispose( );
            fileStream = null;
            // The starting size does not matter much, because LoadImage resizes the texture to the
            // image's own dimensions.
            Texture2D texture = new Texture2D( (int)size.x, (int)size.y );
            texture.LoadImage( bytes );
            return texture;
        }

        public void Dispose( )
        {
            if( sprite != null )
            {
                UnityEngine.Object.Destroy( sprite );
            }
            if( tex != null )
            {
                UnityEngine.Object.Destroy( tex );
            }

        }

        /// <summary>
        /// Entries with the same path are equal even when they are different objects; two null
        /// paths also compare equal, since string.Compare returns 0 for them.
        /// </summary>
        public override bool Equals( object obj )
        {
            if( obj == null )
                return false;
            if( GetType( ) != obj.GetType( ) )
                return false;
            var data = obj as ScreenshotData;
            if( string.Compare( path, data.path ) == 0 )
            {
                return true;
            }
            return false;
        }
        public override int GetHashCode( )
        {
            return base.GetHashCode( );
        }

        public static bool IsNullOrEmpty( ScreenshotData data )
        {
            if( data == null || string.IsNullOrEmpty( data.path ) )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Goes through static object.Equals, which returns true for the same reference or for two
        /// nulls and false when only one side is null, and otherwise compares paths.
        /// CheckPreloadScreenshotFlag and the scroll view's DataIndex depend on this path-based ==.
        /// </summary>
        public static bool operator !=( ScreenshotData a, ScreenshotData b )
        {
            return !Equals( a, b );
        }

        public static bool operator ==( ScreenshotData a, ScreenshotData b )
        {
            return Equals( a, b );
        }


    }

    public class MobileScreenshotManager : MonoBehaviour
    {
        private static MobileScreenshotManager _instance;

        public MobileScreenshotAutoShow screenshotAutoShow;
        public MobileScreenshotScrollView scrollViewCanvas;
        /// <summary>
        /// Size of the render texture for camera captures, and the starting size of textures read
        /// from disk.
        /// </summary>
        public Vector2 screenshotInitSize = new Vector2(800,480);
        public List<string> screenshotFilePathList = new List<string>();
        public int preLoadDataLimit = -1;
        public List<ScreenshotData> dataList = new List<ScreenshotData>();
        /// <summary>
        /// limitLeft counts down in unscaled seconds, and while it is above zero every
        /// GetScreenshot overload refuses to capture. Each capture that is accepted resets
        /// limitLeft to limitDuration.
        /// </summary>
        public float limitDuration = 1f;
        public float limitLeft;
        private bool initFlag;

        private ScreenshotData currnetScreenshotData = new ScreenshotData();

        public Action<ScreenshotData> getScreenshotCallbackAction;



        /// <summary>
        /// Uses a manager already in the scene first, and instantiates the Resources prefab named
        /// MobileScreenshotManager only if none exists; the result is cached in _instance.
        /// </summary>
        public static MobileScreenshotManager Instance( )
        {
            if( _instance == null )
            {
                _instance = FindObjectOfType( typeof( MobileScreenshotManager ) ) as MobileScreenshotManager;
            }
            if( _instance == null )
            {
                _instance = ( MobileScreenshotManager.Instantiate( Resources.Load( "MobileScreenshotManager" ) ) as GameObject ).GetComponent<MobileScreenshotManager>( );
                _instance.Init( );
            }
            return _instance;
        }

        /// <summary>
        /// Hides the scroll view and the auto-show element. It runs from Awake and again from
        /// Instance after the prefab is instantiated, so a manager created from the prefab passes
        /// through it twice.
        /// </summary>
        public void Init( )
        {
            if( initFlag == false )
            {
                scrollViewCanvas.gameObject.SetActive( false );
                screenshotAutoShow.gameObject.SetActive( false );
            }
        }

        public void Awake( )
        {
            Init( );
        }

        /// <summary>
        /// Editor callback that renames the object to the short class name.
        /// </summary>
        public void Reset( )
        {
            gameObject.name = GetShortTypeName<MobileScreenshotManager>( );
        }

        private void Update( )
        {
            if( limitLeft > 0 )
            {
                limitLeft -= Time.unscaledDeltaTime;
                if( limitLeft <= 0 )
                {
                    // Setting -1 stops the countdown from decrementing and leaves the next capture
                    // allowed.
                    limitLeft = -1;
                }
            }
        }

        /// <summary>
        /// Rescans the folder, drops entries whose files are gone and inserts entries for new paths
        /// at the index where the sorted list first differs, keeping existing entries and their
        /// loaded textures.
        /// </summary>
        public void Show( )
        {
            screenshotFilePathList = LoadScreenshotPaths( );
            // The merge runs only when the file count differs from the entry count.
            if( screenshotFilePathList.Count != dataList.Count )
            {
                dataList.RemoveAll( data => screenshotFilePathList.Contains( data.path ) == false );
                for( int i = 0; i < screenshotFilePathList.Count; i++ )
                {
                    // Both lists must be in the same sorted order. Example: dataList holds A and C
                    // and the folder now has A, B and C; at i=1, B differs from C, so a new entry
                    // for B is inserted, giving A, B, C, with A and C keeping their loaded
                    // textures.
                    if( i >= dataList.Count || screenshotFilePathList[i] != dataList[i].path )
                    {
                        dataList.Insert( i, new ScreenshotData( screenshotFilePathList[i] ) );
                    }
                }
            }
            scrollViewCanvas.Load( dataList );
            scrollViewCanvas.gameObject.SetActive( true );
        }

		private void CheckAutoShowScreenshotElement(ScreenshotData data)
		{
			if (screenshotAutoShow != null) 
			{
				screenshotAutoShow.ShowWithCheck (data);
			}
		}

        /// <summary>
        /// Because of the path-based ==, an element counts as holding the data when its entry has
        /// the same path, not only when it is the same object.
        /// </summary>
        public bool CheckPreloadScreenshotFlag( List<MobileScreenshotElement> preloadList, ScreenshotData data )
        {
            bool result = false;
            for( int i = 0; i < preloadList.Count; i++ )
            {
                if( preloadList[i].data == data )
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        public void Hide( )
        {
            scrollViewCanvas.gameObject.SetActive( false );
            // Puts TimeManager.scale back to 1, undoing the 0 that the scroll view's Update writes
            // every frame while setTimeScale is on.
            if( scrollViewCanvas.setTimeScale )
            {
                TimeManager.scale = 1;
            }
        }

        private static string GetFullFileNamePath( )
        {
            DateTime time = System.DateTime.Now;
            var pathStr = GetScreenshotFolder( );
            // Each date and time field is zero-padded, so names sort by capture time under the
            // ordinal sort in LoadScreenshotPaths.
            pathStr += string.Format( "{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}{6}" , time.Year , time.Month , time.Day , time.Hour , time.Minute , time.Second , ".jpg" );
            return pathStr;
        }
        /// <summary>
        /// On Android the path is cut before "Android" in the persistent data path to reach the
        /// storage root, then Pictures/Screenshots is appended; a path without that segment is used
        /// as it is. Every platform adds a product-name subfolder.
        /// </summary>
        private static string GetScreenshotFolder( )
        {
            var pathStr = Application.persistentDataPath;

            if( Application.platform == RuntimePlatform.Android && pathStr.Contains( "Android" ) )
            {
                // For example, "/storage/emulated/0/Android/data/pkg/files" becomes
                // "/storage/emulated/0/Pictures/Screenshots".
                int index = pathStr.IndexOf( "Android" );
                pathStr = pathStr.Substring( 0 , index );
                pathStr = pathStr + "Pictures" + FolderSeparatedStr() + "Screenshots";
            }
            if( !pathStr.EndsWith( FolderSeparatedStr( ) ) )
            {
                pathStr += FolderSeparatedStr( );
            }
            pathStr = pathStr + Application.productName + FolderSeparatedStr( );
            return pathStr;
        }

        /// <summary>
        /// A null camera returns null before the throttle is checked or reset.
        /// </summary>
        public ScreenshotData GetScreenshot( Camera targetCamera )
        {
            if( targetCamera == null )
            {
                return null;
            }
            var list = new List<Camera>();
            list.Add( targetCamera );
            return GetScreenshot( list );
        }

        /// <summary>
        /// A throttled call returns null. Otherwise the countdown restarts, and the capture is
        /// saved, stored as the current data and offered to the auto-show element.
        /// </summary>
        public ScreenshotData GetScreenshot( List<Camera> targetCameraList )
        {
            if( limitLeft > 0 )
            {
                return null;
            }

            limitLeft = limitDuration;
            currnetScreenshotData = CaptureCameraScreenshot( targetCameraList , (int)screenshotInitSize.x , (int)screenshotInitSize.y , GetFullFileNamePath( ) );
            CheckAutoShowScreenshotElement( currnetScreenshotData );
            return currnetScreenshotData;
        }

        /// <summary>
        /// Asynchronous variant. The callback replaces any earlier pending one and is invoked
        /// through GetScreenshotResult after the coroutine has saved the frame. A throttled call
        /// returns without ever invoking it.
        /// </summary>
        public void GetScreenshot( Action<ScreenshotData> callback = null )
        {
            if( limitLeft > 0 )
            {
                return;
            }
            limitLeft = limitDuration;
            getScreenshotCallbackAction = callback;
            StartCoroutine( RenderScreenToTexture( GetScreenshotResult ) );
        }

        private void GetScreenshotResult( ScreenshotData data )
        {
            CheckAutoShowScreenshotElement( data );
            if( getScreenshotCallbackAction != null )
            {
                getScreenshotCallbackAction.Invoke( data );
            }
        }
        public IEnumerator RenderScreenToTexture(Action<ScreenshotData> callback)
        {
            // Reading the screen with ReadPixels needs a fully rendered frame, hence the wait.
            // This path captures at the full screen size, not at screenshotInitSize.
            yield return new WaitForEndOfFrame();
            Rect mRect = new Rect(0, 0, Screen.width, Screen.height);
            Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
            mTexture.ReadPixels(mRect, 0, 0);
            mTexture.Apply();
            currnetScreenshotData =  TextureToFile(mTexture, GetFullFileNamePath());
			if (callback != null)
			{
				callback.Invoke(currnetScreenshotData);
			}
        }

        /// <summary>
        /// 截图通过摄像机截图
        /// </summary>
        /// <param name="cameraList">摄像机链表</param>
        /// <param name="width">图片宽度</param>
        /// <param name="height">图片高度</param>
        /// <returns></returns>
        private ScreenshotData CaptureCameraScreenshot( List<Camera> cameraList , int width , int height, string path )
        {
            Rect rect = new Rect(0, 0, width, height);
            RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 24);
            // All cameras render into one render texture in list order, so later cameras draw over
            // earlier ones, subject to their clear settings.
            for( int i = 0; i < cameraList.Count; i++ )
            {
                cameraList[i].targetTexture = rt;
                cameraList[i].Render( );
            }
            // ReadPixels reads from the active render texture, so it has to be set before the
            // read.
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            screenShot.ReadPixels( rect , 0 , 0 );
            screenShot.Apply( );

            // Clearing the target textures sends the cameras back to rendering to the screen.
            for( int i = 0; i < cameraList.Count; i++ )
            {
                cameraList[i].targetTexture = null;
            }
            RenderTexture.active = null;
            // Destroy cannot be used in edit mode, so DestroyImmediate is used there instead.
            if( Application.isPlaying )
            {
                Destroy( rt );
            }
            else
            {
                DestroyImmediate( rt );
            }
            return TextureToFile( screenShot , path );
        }

        private static List<string> LoadScreenshotPaths( )
        {
            List<string> valueList = new List<string>();
            DirectoryInfo directory = null;
            List<FileInfo> fileInfoList = new List<FileInfo>();
            try
            {
                var pathStr = GetFullFileNamePath( );
                // Cuts the file name off a generated path to get the folder, without its trailing
                // separator. The folder is created if it is missing, and any error is logged and
                // yields an empty list.
                pathStr = pathStr.Substring( 0 , pathStr.LastIndexOf( FolderSeparatedStr( ) ) );
                if( System.IO.Directory.Exists( pathStr ) == false )
                {
                    System.IO.Directory.CreateDirectory( pathStr );
                }
                directory =  new DirectoryInfo( pathStr );
                FileInfo[] files = directory.GetFiles( );
                if( files != null && files.Length > 0 )
                {
                    fileInfoList.AddRange( files );
                }
            }
            catch( Exception e )
            {
                Debug.LogError( "Search screenshots path error :" + e.Message );
            }
          
            for( int i = 0; i < fileInfoList.Count; i++ )
            {
                valueList.Add( fileInfoList[i].FullName );
            }
            // The ordinal sort puts the timestamp names oldest first, which is the order the merge
            // in Show expects. All files in the folder are listed, whatever their extension.
            valueList.Sort( ( a , b ) =>
            {
                return string.CompareOrdinal( a , b );
            } );

            return valueList;
        }

        private static ScreenshotData TextureToFile( Texture2D tex , string path )
        {
            // If the path is empty or saving fails, the returned entry keeps a null path, which
            // IsNullOrEmpty reports as empty.
            ScreenshotData result = new ScreenshotData();

            if( string.IsNullOrEmpty( path ) == false )
            {
                try
                {
                    byte[] b = null;
                    // "png" anywhere in the path selects PNG; generated names end in ".jpg", so
                    // they take the JPG branch.
                    if( path.Contains( "png" ) )
                    {
                        b = tex.EncodeToPNG( );
                    }
                    else
                    {
                        b = tex.EncodeToJPG( );
                    }
                    // Compression happens after encoding, so the file holds the uncompressed
                    // pixels while the texture kept in the result is compressed.
                    tex.Compress( false );
                    tex.Apply( );
                    string directoryStr = path.Substring( 0 , path.LastIndexOf( FolderSeparatedStr( ) ) );
                    if( Directory.Exists( directoryStr ) == false )
                    {
                        Directory.CreateDirectory( directoryStr );
                    }
                    File.WriteAllBytes( path , b );
                    Debug.Log( "Save Screenshot " + path );

                    result.path = path;
                    result.tex = tex;
                    
                }

                catch( Exception e )
                {
                    Debug.LogError( e.Message );
                }
            }
            else
            {
                Debug.Log( "invalid file path" );
            }
            return result;
        }

        public static string FolderSeparatedStr( )
        {
            // A forward slash is used whenever persistentDataPath contains one, and a backslash
            // only when it has none.
            if( Application.persistentDataPath.LastIndexOf( "/" ) != -1 )
            {
                return "/";
            }
            return "\\";
        }

        public static string GetShortTypeName<T>( )
        {
            // Keeps the text after the last dot, so MobileScreenshot.MobileScreenshotManager
            // becomes MobileScreenshotManager.
            var result = typeof( T ).ToString();
            if( result.LastIndexOf( "." ) != -1 )
            {
                result = result.Substring( result.LastIndexOf( "." ) + 1 );
            }
            return result;
        }

    }
}
