/*
 * Pages through screenshot entries on a horizontal strip, reusing a small fixed pool of element
 * objects. The x position of the page root is the scroll state: each page is one element width
 * wide, and the page index is minus the position over the width, rounded to the nearest page.
 * Unless a drag is in progress, Update eases the root toward targetPagePosition each frame. It
 * also moves pooled elements that leave the band to the other end, loads data into the elements
 * around the current page and, when a limit is set, disposes textures far from it. Load must be
 * given the data list before paging; it builds the pool the first time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace MobileScreenshot
{
    public class MobileScreenshotScrollView : MonoBehaviour
    {

        public bool setTimeScale = true;
        public MobileScreenshotManager manager;
        public MobileScreenshotElement elementPrefab;
        /// <summary>
        /// Number of pages kept loaded on each side of the current page; the pool holds twice this
        /// plus one elements, so 1 gives 3.
        /// </summary>
        public int preLoadCountInSidee = 1;
        /// <summary>
        /// -1 keeps every loaded texture. Otherwise Init rounds the limit to an odd number of
        /// entries to keep around the current page, and FreshElementDatas disposes the rest.
        /// </summary>
        public int preLoadDataLimit = -1;
        public RectTransform showPosition;
        public Vector3 pageLocalPositionVector;
        public RectTransform pageRoot;
        public float targetPagePosition;

        public bool loop = true;
        public List<ScreenshotData> dataList = new List<ScreenshotData>();
        public List<MobileScreenshotElement> screenshotElementList = new List<MobileScreenshotElement>();


        /// <summary>
        /// One page equals the prefab element's width, so page positions are multiples of it.
        /// </summary>
        private float pageDistance
        {
            get
            {
                return elementPrefab.Width;
            }
        }

        /// <summary>
        /// Reads and writes only x of the root's local position; y and z are kept.
        /// </summary>
        public float PagePosition
        {
            get
            {
                pageLocalPositionVector = pageRoot.transform.localPosition;
                return pageLocalPositionVector.x;
            }
            set
            {
                pageLocalPositionVector = pageRoot.transform.localPosition;
                pageLocalPositionVector.x = value;
                pageRoot.transform.localPosition = pageLocalPositionVector;
            }
        }

        public MobileScreenshotElement currentElement
        {
            get
            {
                return Element( CurrentDataIndex );
            }
        }


        public MobileScreenshotElement Element( int index )
        {
            if( screenshotElementList.Count == 0 )
            {
                return null;
            }
            return screenshotElementList[RepeatIndex( index , screenshotElementList.Count )];
        }

        public int RepeatIndex( int index , int Count )
        {
            // Wraps any index into 0..Count-1 by adding or subtracting Count repeatedly, so -1
            // with Count 3 gives 2 and 7 gives 1; a Count of 0 returns the index unchanged.
            if( Count == 0 )
            {
                return index;
            }
            while( index < 0 )
            {
                index += Count;
            }
            while( index >= Count )
            {
                index -= Count;
            }
            return index;
        }

        public ScreenshotData currentData
        {
            get
            {
                return Data( CurrentDataIndex );
            }
        }

        public ScreenshotData Data( int index )
        {
            // Returns the shared Empty entry instead of null when the list is empty.
            if( dataList.Count == 0 )
            {
                return ScreenshotData.Empty;
            }
            return dataList[RepeatIndex( index , dataList.Count )];
        }

        /// <summary>
        /// When the target index goes past this many full rounds of the data list, ShowPageElement
        /// shifts the index and both positions back by that many rounds, which keeps positions
        /// bounded.
        /// </summary>
        public int loopClampCount = 5;

        public void Reset( )
        {
            gameObject.name = MobileScreenshotManager.GetShortTypeName<MobileScreenshotScrollView>( );
        }

        public float pageMoveSpeed = 800f;
        public float pageMoveDuration = 1f;

        /// <summary>
        /// Movement in FreshPagePosition uses unscaled delta time, so it runs independently of
        /// Time.timeScale.
        /// </summary>
        private void Update( )
        {
            if( setTimeScale )
            {
                TimeManager.scale = 0;
            }

            FreshPagePosition( );
        }

        [SerializeField]
        private int _currentDataIndex;
        [SerializeField]
        private int _targetDataIndex;

        /// <summary>
        /// Set by the drag handlers. While it is true, Update leaves the page root where it is and
        /// only refreshes the index text.
        /// </summary>
        public bool onDraging;


        private void FreshPagePosition( )
        {

			if( onDraging == false )
			{
				// pageMoveSpeed is set to the distance over pageMoveDuration, so each page change
				// takes about that many unscaled seconds.
				PagePosition = Mathf.MoveTowards( PagePosition , targetPagePosition , pageMoveSpeed * Time.unscaledDeltaTime );
			}
			else
			{				
                FreshIndexTextInfo( CurrentDataIndex );
            }

            // An element more than a quarter page beyond LimitPosition on either side moves by the
            // width of the whole pool toward the other side.
            for( int i = 0; i < screenshotElementList.Count; i++ )
            {
                while( screenshotElementList[i].Position + PagePosition < -LimitPosition - pageDistance * 0.25f )
                {
                    screenshotElementList[i].Position += pageDistance * screenshotElementList.Count;
                }
                while( screenshotElementList[i].Position + PagePosition > LimitPosition + pageDistance * 0.25f )
                {
                    screenshotElementList[i].Position -= pageDistance * screenshotElementList.Count;
                }
            }
            FreshElementDatas( CurrentDataIndex );

            // The loading marker is shown and spins only while the current element's entry has no
            // sprite yet.
            if( dataList.Count != 0 && currentElement != null && currentElement.data.sprite == null )
            {
                loadingFlag.localScale = Vector3.one;
                loadingFlag.Rotate( 0 , 0 , rotationSpeed * Time.unscaledDeltaTime , Space.Self );
            }
            else
            {
                loadingFlag.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// 当前的页面索引Index
        /// </summary>
        private int CurrentDataIndex
        {
            get
            {
                // Derived from where the root actually is, not from the target, so during a tween
                // it changes each time the root passes a half-page point.
                _currentDataIndex = CaculatePageIndex( PagePosition );
                return _currentDataIndex;
            }
            // Jumps without a tween: sets the target, then snaps the root onto it.
            set
            {
                TargetDataIndex = value;
                _currentDataIndex = value;
                PagePosition = targetPagePosition;
            }
        }

        public int TargetDataIndex
        {
            get
            {
                _targetDataIndex = CaculatePageIndex( targetPagePosition );
                return _targetDataIndex;
            }
            set
            {
                // Page n sits at x = -n * width, so index 2 with width 800 targets -1600.
                targetPagePosition = -value * pageDistance;
                pageMoveSpeed = Mathf.Abs( targetPagePosition - PagePosition ) / pageMoveDuration;
                _targetDataIndex = value;
            }
        }

        /// <summary>
        /// Truncates position/width, steps one page further out past the half-page point, then
        /// negates. With width 800 and position -1300: truncation gives -1, and -800-400 = -1200 is
        /// greater than -1300, so the result becomes -2 and the index is 2. Exactly -1200 stays at
        /// index 1.
        /// </summary>
        public int CaculatePageIndex( float position )
        {
            int result = (int)( position / pageDistance );
            if( position > 0 && result * pageDistance + pageDistance / 2 < position )
            {
                result++;
            }
            else if( position < 0 && result * pageDistance - pageDistance / 2 > position )
            {
                result--;
            }
            return -result;
        }

        public void OnBeginDrag( )
        {
            onDraging = true;
            // Aims the target at the page under the root, so no earlier target is kept once the
            // drag ends.
            TargetDataIndex = CurrentDataIndex;
        }
        public void OnDrag( )
        {
        }

        public void OnEndDrag( )
        {
            onDraging = false;
            // Settles on the page nearest to where the drag left the root, and the Update tween
            // then moves to it.
            TargetDataIndex = CurrentDataIndex;
        }

        public void FreshElementDatas( int targetIndex )
        {
            // The pool slot and the data index both come from targetIndex, each wrapped by its own
            // count. With 3 elements and 5 entries at page 4, slots 1, 2 and 0 receive entries 4,
            // 0 and 3.
            screenshotElementList[RepeatIndex( targetIndex , screenshotElementList.Count )].Load( Data( RepeatIndex( targetIndex , dataList.Count ) ) );
            for( int i = 1; i <= preLoadCountInSidee; i++ )
            {
                screenshotElementList[RepeatIndex( targetIndex + i , screenshotElementList.Count )].Load( Data( RepeatIndex( targetIndex + i , dataList.Count ) ) );
                screenshotElementList[RepeatIndex( targetIndex - i , screenshotElementList.Count )].Load( Data( RepeatIndex( targetIndex - i , dataList.Count ) ) );
            }

            // Disposal runs only when the limit is larger than the window of loaded pages and the
            // list is longer than the limit; entries outside the range lose their texture and
            // sprite.
            if( preLoadDataLimit != -1 && preLoadDataLimit > ( preLoadCountInSidee * 2 + 1 ) && dataList.Count > preLoadDataLimit )
            {
                for( int i = 0; i < dataList.Count; i++ )
                {
                    if( InPreLoadRange( i , RepeatIndex( targetIndex , dataList.Count ) ) == false )
                    {
                        dataList[i].Dispose( );
                    }
                }
            }
        }

        public void Init( )
        {
            if( preLoadDataLimit != -1 )
            {
                // Shrinks the side count to fit the limit and makes the limit odd. A limit of 4
                // with a side count of 2 gives a side count of 1 and a limit of 5; a limit of 6
                // with a side count of 1 becomes 7.
                if( ( 2 * preLoadCountInSidee + 1 ) > preLoadDataLimit )
                {
                    preLoadCountInSidee = ( preLoadDataLimit - 1 ) / 2;
                    preLoadDataLimit = ( preLoadDataLimit / 2 ) * 2 + 1;
                }
                else
                {
                    preLoadDataLimit = ( preLoadDataLimit / 2 ) * 2 + 1;
                }
            }

            // The pool is built only once: 2*side+1 clones of the hidden prefab, placed one page
            // apart from x=0. Names are padded to the pool size's digit count, so a side count of
            // 5 gives Element_00 to Element_10.
            if( screenshotElementList.Count == 0 )
            {
                elementPrefab.gameObject.SetActive( false );
                string format = "D" + ( preLoadCountInSidee * 2 + 1 ).ToString( ).Length;
                for( int i = 0; i <= preLoadCountInSidee * 2; i++ )
                {
                    MobileScreenshotElement preLoadElement = MobileScreenshotElement.Instantiate( elementPrefab , elementPrefab.transform.position , elementPrefab.transform.rotation ) as MobileScreenshotElement;
                    preLoadElement.gameObject.SetActive( true );
                    preLoadElement.transform.parent = elementPrefab.transform.parent;
                    preLoadElement.transform.localPosition = Vector3.right * i * pageDistance;
                    screenshotElementList.Add( preLoadElement );
                    preLoadElement.gameObject.name = "Element_" + i.ToString( format );
                }
            }
        }

        public Transform loadingFlag;
        public float rotationSpeed;
        public Button leftButton;
        public Button rightButton;
        public GameObject emptyListTip;


        public void Load( List<ScreenshotData> list )
        {
            // Keeps the caller's list by reference; the manager passes its own dataList, so both
            // share one list.
            dataList = list;
            Init( );
            leftButton.interactable = ( dataList.Count <= 1 ? false : true );
            rightButton.interactable = ( dataList.Count <= 1 ? false : true );
            leftButton.gameObject.SetActive( ( dataList.Count <= 1 ? false : true ) );
            rightButton.gameObject.SetActive( ( dataList.Count <= 1 ? false : true ) );
            if( emptyListTip != null )
            {
                emptyListTip.gameObject.SetActive( ( dataList.Count <= 0 ) );
            }
            // Re-targets the current target page, which refreshes the arrows, the speed and the
            // index text.
            PageStep( 0 );
        }
        public void PageStep( int step )
        {
            PageStep( step , false );
        }

        public void PageStep( int step , bool withoutTween )
        {
            ShowPageElement( TargetDataIndex + step , withoutTween );
        }

        public void ShowPageElement( int targetIndex , bool withoutTween = false )
        {

            if( dataList.Count > 1 )
            {
                // Example: with 4 entries and loopClampCount 5, target 21 exceeds 20, so the index
                // becomes 1 and both positions shift by 20 pages together, leaving the visible
                // page where it was.
                if( Mathf.Abs( targetIndex ) > dataList.Count * loopClampCount )
                {
                    int symbol = 1;
                    if( targetIndex < 0 )
                    {
                        symbol = -1;
                    }
                    targetIndex -= ( dataList.Count * loopClampCount * symbol );
                    targetPagePosition += pageDistance * dataList.Count * loopClampCount * symbol;
                    PagePosition += pageDistance * dataList.Count * loopClampCount * symbol;
                }
            }

            // Without looping, the left arrow is disabled at index 0 and the right arrow at the
            // last index.
            if( loop == false && dataList.Count > 1 )
            {
                if( targetIndex == 0 )
                {
                    leftButton.interactable = false;
                }
                else
                {
                    leftButton.interactable = true;
                }

                if( targetIndex >= dataList.Count - 1 )
                {
                    rightButton.interactable = false;
                }
                else
                {
                    rightButton.interactable = true;
                }
            }
            if( withoutTween )
            {
                CurrentDataIndex = targetIndex;
            }
            else
            {
                TargetDataIndex = targetIndex;
            }
            // Computed after the shift and after any snap, so a jump without a tween leaves the
            // speed at 0.
            pageMoveSpeed = Mathf.Abs( targetPagePosition - PagePosition ) / pageMoveDuration;
            FreshIndexTextInfo( TargetDataIndex );
        }

        public Text pageIndexText;
        public string pageIndexFormat;

        /// <summary>
        /// Shows the one-based page over the count, zero-padded to the count's number of digits.
        /// Index -1 with 12 entries gives "12 / 12", and an empty list shows "0 / 0".
        /// </summary>
        private void FreshIndexTextInfo( int index )
        {
            if( pageIndexText != null )
            {
                pageIndexFormat = "D" + this.dataList.Count.ToString().Length;
                int add = 0;
                if( this.dataList.Count != 0 )
                {
                    add = 1;
                }
                else
                {
                    index = 0;
                }
                pageIndexText.text = ( RepeatIndex( index , dataList.Count ) + add ).ToString( pageIndexFormat ) + " / " + this.dataList.Count.ToString( pageIndexFormat );
            }
        }


        /// <summary>
        /// Checks circular distance up to (limit-1)/2 on either side. With a limit of 5, 10 entries
        /// and page 0 shown, index 9 is in range through the wrap, because 9-10-0 = -1 ≥ -2, while
        /// index 5 is not.
        /// </summary>
        public bool InPreLoadRange( int index , int showedIndex )
        {
            bool result = false;
            int sideDataCount = ( preLoadDataLimit - 1 ) / 2;
            if( index == showedIndex )
            {
                result = true;
            }
            if( result == false && index > showedIndex )
            {
                if( index - showedIndex <= sideDataCount )
                {
                    result = true;
                }
                else if( index - this.dataList.Count - showedIndex >= -sideDataCount )
                {
                    result = true;
                }
            }
            if( result == false && index < showedIndex )
            {
                if( index - showedIndex >= -sideDataCount )
                {
                    result = true;
                }
                else if( index + this.dataList.Count - showedIndex <= sideDataCount )
                {
                    result = true;
                }
            }
            return result;
        }
        /// <summary>
        /// Half-width of the band that stays populated: side-count pages on each side of the root.
        /// </summary>
        public float LimitPosition
        {
            get
            {
                return pageDistance * preLoadCountInSidee;
            }
        }

        public UnityEngine.UI.ScrollRect pageScrollRect;

        /// <summary>
        /// 如果没找到就返回-1
        /// </summary>
        /// <param name="elemet"></param>
        /// <returns></returns>
        private int DataIndex( MobileScreenshotElement elemet )
        {
            // Compares with the path-based == and keeps scanning after a match, so a path listed
            // twice yields its last index.
            int result = -1;
            if( elemet != null )
            {
                for( int i = 0; i < dataList.Count; i++ )
                {
                    if( dataList[i] == elemet.data )
                    {
                        result = i;
                    }
                }
            }
            return result;
        }
        private int DataIndex( int screenshotElementIndex )
        {
            return DataIndex( Element( screenshotElementIndex ) );
        }
    }
}
