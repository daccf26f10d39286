/*
 * A scroll view that shows ItemCount entries using only a few recycled instances. Init creates
 * enough instances to cover the clip region plus two, links them in mList as a chain and asks the
 * callback to fill each one. Each move through MoveRelative, SetDragAmount or a spring finish runs
 * UpdateCurrentPosition. Depending on the direction, that method moves the tail node to the head
 * or the reverse, renumbers the nodes consecutively, refreshes them through the callback and
 * places each at its index times the cell size. Two hidden templates at the first and last cell
 * positions give the bounds for the whole list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDraggablePanel2 : UIScrollView
{
    /// <summary>
    /// Receives a recycled item and the data index it now shows. It is called for each renumbered
    /// node, so it must fill the instance for that index.
    /// </summary>
    public delegate void ChangeIndexDelegate(UIListItem item, int index);

    #region Memeber Property
    public UIGrid Grid;
    public int ItemCount;
    public GameObject TemplatePrefab;

    // UIScrollView 에 명시 된 Drag 영역이 화면을 완전히 덮지 못 할 경우, mFirst = Head 가 아닌 될 수 있음.
    public Transform mFirstTemplate;
    /// <summary>
    /// Together with mFirstTemplate, these are hidden instances marking the first and last cells.
    /// SetTemplate creates them when unassigned, and the bounds are computed from them.
    /// </summary>
    public Transform mLastTemplate;

    /// <summary>
    /// This is always zero, so mFirstPosition is zero and the scroll offset is just the negated
    /// panel position.
    /// </summary>
    private Vector3 mStartPosition = Vector3.zero;
    private Vector3 mFirstPosition;
    // 마지막 위치.
    private Vector3 mPrevPosition;
    //  Grid 에 최소한으로 생성 되어야 할 Instance 수.
    private int mMinMakeCount;    
    // Grid 에 지금 Instance 되있는 수.
    private int mMakeCount;
    // Linking 이 되 있는 Node 의 수.
    List<UIListItem> mList = new List<UIListItem>();

    // 이 콜백함수는 리스트내의 각 아이템이 갱신되는 시점에 호출된다.
    // 고로 Native 측에서는 각 파라미터별 읽어올 데이터를 명시해줘야 할 것이다.
    private ChangeIndexDelegate mCallback = null;    
    public List<UIListItem> List
    {
        get { return mList; }
    }
    /// <summary>
    /// Head and Tail are the first and last entries of mList, or null when it is empty; the order
    /// of mList matches the Prev/Next chain.
    /// </summary>
    public UIListItem Head
    {
        get { return (mList.Count <= 0) ? null : mList[0]; }
    }
    public UIListItem Tail
    {
        get { return (mList.Count <= 0) ? null : mList[mList.Count - 1]; }
    }
    #endregion

    #region Memeber Method
    /// <summary>
    /// Moves the last node to the front, fixing both the links and mList, and does nothing with
    /// fewer than two nodes. Indexes are not changed, so callers follow up with SetIndexHeadtoTail.
    /// </summary>
    public void TailToHead()
    {
        UIListItem tail = this.Tail;
        if(tail == null)
            return ;

        if(tail == this.Head)
            return ;
        if(tail.Prev != null)
            tail.Prev.Next = null;
        tail.Next = this.Head;
        tail.Prev = null;
        
        this.Head.Prev = tail;
        this.mList.RemoveAt(this.mList.Count - 1);
        this.mList.Insert(0, tail);
    }

    /// <summary>
    /// The mirror of TailToHead: the head node becomes the tail, and callers follow up with
    /// SetIndexTailtoHead.
    /// </summary>
    public void HeadToTail()
    {
        UIListItem head = this.Head;
        if(head == null)
            return ;

        if(head == this.Tail)
            return ;

        head.Next.Prev = null;
        head.Next = null;
        head.Prev = this.Tail;
        this.Tail.Next = head;

        this.mList.RemoveAt(0);
        this.mList.Insert(this.mList.Count, head);      
    }

    #endregion
    
    #region UIScrollView Virtual Method
    /// <summary>
    /// Uses the two templates instead of the live children, so the extent covers all ItemCount
    /// cells even though only a few instances exist. The result stays cached while
    /// mCalculatedBounds is true.
    /// </summary>
    public override Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = NGUIMath2.CalculateRelativeWidgetBounds2(mTrans, mFirstTemplate, mLastTemplate);
            }
            return mBounds;
        }
    }   
    #endregion

    #region Initialize Method
    /// <summary>
    /// The order matters: templates and bounds are set first, then RemoveAll drops the old
    /// instances, then new ones are made. The third argument becomes the template scale.
    /// </summary>
    public void Init(int count, ChangeIndexDelegate callback, float _vector3 = 1)
    {
        mCallback = callback;
        mFirstPosition = this.mStartPosition;
        // Start 상황을 만들어 줌.
        mPrevPosition = this.mStartPosition;

        this.ItemCount = count;     
        this.SetTemplate(count,_vector3);   
        this.RemoveAll();
        mList.Clear();

        // In vertical layout, a clip height of 500 with cell height 120 gives 4; the remainder of
        // 20 rounds this up to 5, and adding 2 makes 7 instances (fewer if count is smaller).
        // Horizontal layout does not round up, so a width of 500 gives 4 + 2 = 6.
        if(Grid.arrangement == UIGrid.Arrangement.Horizontal)
        {
            this.mMinMakeCount = (int)(this.panel.baseClipRegion.z / Grid.cellWidth);            
        }
        else
        {
            this.mMinMakeCount = (int)(this.panel.baseClipRegion.w / Grid.cellHeight);
            if(this.panel.baseClipRegion.w % Grid.cellHeight > 0)
            {
                mMinMakeCount++;                
            }           
        }   
      
        this.mMinMakeCount += 2;        

        int makeCount = Mathf.Min(count, this.mMinMakeCount);
        this.mMakeCount = makeCount;   
        UIListItem prev = null;
        GameObject goTemp = null;
        // Each instance gets a UIDragScrollView so that dragging it scrolls this view. Index
        // starts at -1, so SetIndex(i) always binds the instance's cUIScrollListBase.
        for(int i = 0; i < makeCount; i++)
        {
            goTemp = NGUITools.AddChild(Grid.gameObject, this.TemplatePrefab);
            UIDragScrollView uiDragScrollView = goTemp.AddComponent<UIDragScrollView>();
            uiDragScrollView.scrollView = this;
            UIListItem item = new UIListItem();
            item.Target = goTemp; 
            item.SetIndex(i);
            this.mList.Add(item);
            item.Prev = prev;
            item.Next = null;
            if(prev != null)
            {
                prev.Next = item;
            }
            prev = item;            
            mCallback(item, i);                       
        }

        this.UpdatePosition2();
    }

    /// <summary>
    /// Places the last template at the final cell, so count 10 with cell height 120 gives y =
    /// -1080; with count 0 both templates sit at the origin. The bounds are stored directly, and a
    /// spring pulls the panel back inside them, then calls UpdateCurrentPosition.
    /// </summary>
    public void SetTemplate(int count, float _scale = 1)
    {
        if(this.mFirstTemplate == null)
        {
            GameObject template = NGUITools.AddChild(Grid.gameObject, this.TemplatePrefab);
            template.SetActive(false);
            this.mFirstTemplate = template.transform;
            this.mFirstTemplate.localScale = new Vector3(_scale,_scale,_scale);
        }
        if(this.mLastTemplate == null)
        {
            GameObject template = NGUITools.AddChild(Grid.gameObject, this.TemplatePrefab);
            template.SetActive(false);
            this.mLastTemplate = template.transform;
            this.mLastTemplate.localScale = new Vector3(_scale, _scale, _scale);
        }        

        this.mFirstTemplate.localPosition = Vector3.zero;
        if(count > 0)
        {
            if(Grid.arrangement == UIGrid.Arrangement.Horizontal)
            {
                this.mLastTemplate.localPosition = new Vector3(Grid.cellWidth * (count- 1), 0, 0);  
            }
            else
            {
                this.mLastTemplate.localPosition = new Vector3(0,-Grid.cellHeight * (count- 1), 0);  
            }
        }
        else
        {
            if(Grid.arrangement == UIGrid.Arrangement.Horizontal)
            {
                this.mLastTemplate.localPosition = new Vector3(Grid.cellWidth * (count), 0, 0);  
            }
            else
            {
                this.mLastTemplate.localPosition = new Vector3(0,-Grid.cellHeight * (count), 0);  
            }
        }
        this.mCalculatedBounds = true;        
        this.mBounds = NGUIMath2.CalculateRelativeWidgetBounds2(mTrans, mFirstTemplate, mLastTemplate);
        Vector3 constraint = this.panel.CalculateConstrainOffset(this.bounds.min,this.bounds.max);
        SpringPanel.Begin(this.panel.gameObject, this.mTrans.localPosition + constraint, 13f,UpdateCurrentPosition);
    }
    #endregion

    #region Reposition Method
    public virtual bool RestrictWithinBounds (bool instant)
    {
        return RestrictWithinBounds(instant, true, true);
    }

    /// <summary>
    /// Zeroes the offset on disabled axes, and offsets of 0.001 or less count as already inside. It
    /// springs only in MomentumAndSpring mode when not instant; otherwise it moves at once and
    /// clears momentum and scroll. Returns whether a correction was needed.
    /// </summary>
    public bool RestrictWithinBounds (bool instant, bool horizontal, bool vertical)
    {
        Vector3 constraint = this.panel.CalculateConstrainOffset(this.bounds.min,this.bounds.max);
        if (!horizontal) constraint.x = 0f;
        if (!vertical) constraint.y = 0f;
        if (constraint.magnitude > 0.001f)
        {
            if (!instant && dragEffect == DragEffect.MomentumAndSpring)
            {
                SpringPanel.Begin(this.panel.gameObject, this.mTrans.localPosition + constraint, 13f,UpdateCurrentPosition);
            }
            else
            {
                MoveRelative(constraint);
                mMomentum = Vector3.zero;
                mScroll = 0f;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Re-checks recycling after scrollbar-driven moves.
    /// </summary>
    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        base.SetDragAmount(x, y, updateScrollbars);
        this.UpdateCurrentPosition();
    }
    #endregion

    #region Update Position
    /// <summary>
    /// Gets the drag direction by comparing the current scroll offset with the offset stored at the
    /// end of the previous call.
    /// </summary>
    public void UpdateCurrentPosition()
    {
        // Start -> 마이너스 값.
        Vector3 current = this.mFirstPosition - this.mTrans.localPosition;

        // HorizontalFlow.
        if(Grid.arrangement == UIGrid.Arrangement.Horizontal)
        {
            // '<'  ->  Tail -> Head 로 데이터 뒤집을 때.
            bool isPrevGreater = (current.x < this.mPrevPosition.x);
            // Moving back toward the start, the head index is two cells before the offset: offset
            // 600 with cell width 120 gives 5 - 2 = 3. It is one cell before when the clip is
            // exactly one cell wide. The index must leave room for all nodes below ItemCount.
            if(isPrevGreater)
            {
                int index = (int)((current.x) / Grid.cellWidth) - 2;
                index = Mathf.Clamp(index, 0, (this.ItemCount - 1));

                // 실제로는 Tail Item 을 먼저 보게 되므로 패치 해줌.
                if(this.panel.baseClipRegion.z == Grid.cellWidth)
                {
                    // 애초에 맨 앞에 있었다.
                    index = (int)((current.x) / Grid.cellWidth) - 1;
                    index = Mathf.Clamp(index, 0, (this.ItemCount - 1));
                }

                if(this.Head != null && this.Head.Index != index && index <= this.ItemCount - this.mList.Count)
                {
                    this.TailToHead();
                    this.SetIndexHeadtoTail(index);
                    this.UpdatePosition2();
                }

            }
            // '>'  ->  Head -> Tail 로 데이터 뒤집을 때.
            else
            {
                // Moving forward, the target tail index is the last cell reaching past the clip's
                // right edge: offset 600, clip 500 and cell 120 give 1100 / 120 - 1 = 8. Requiring
                // index >= mList.Count keeps the resulting head index at 1 or more.
                int index = 0;
                if (this.panel.baseClipRegion.z < Grid.cellWidth)
                {
                    index = (int)((current.x + this.panel.baseClipRegion.z) / Grid.cellWidth);
                    index = Mathf.Clamp(index, 0, (this.ItemCount - 1));
                }
                else if (this.panel.baseClipRegion.z == Grid.cellWidth)
                {
                    index = (int)(current.x / Grid.cellWidth) + 2;
                    index = Mathf.Clamp(index, 0, (this.ItemCount - 1));
                }
                else
                {
                    // 현재 스크린 영역을 넘어서는 인덱스를 받아온다.
                    index = (int)((current.x + this.panel.baseClipRegion.z) / Grid.cellWidth) - 1;
                    index = Mathf.Clamp(index, 0, (this.ItemCount - 1));
                }

                if (this.Tail != null && this.Tail.Index != index && index >= this.mList.Count)
                {
                    this.HeadToTail();
                    this.SetIndexTailtoHead(index);
                    this.UpdatePosition2();
                }
            }
        }
        // VerticalFlow
        else
        {
            // '>'  ->  Tail -> Head 로 데이터 뒤집을 때.
            bool isPrevGreater = (current.y > this.mPrevPosition.y);
            // Vertical layout uses -current.y as the scroll distance. Moving back toward the
            // start, the head index is offset / cell height, minus 2 when seven or more instances
            // exist, so 600 / 120 - 2 = 3.
            if(isPrevGreater)
            {
                int subCount = 0;
                if (this.mMakeCount >= 7)
                {
                    subCount = 2;
                }
                int index = (int)((-current.y) / Grid.cellHeight) - subCount;
                index = Mathf.Clamp(index, 0, (this.ItemCount - 1));

                if(this.Head != null && this.Head.Index != index && index <= this.ItemCount - this.mList.Count)
                {
                    this.TailToHead();
                    this.SetIndexHeadtoTail(index);
                    this.UpdatePosition2();
                }

            }
            // '<'  ->  Head -> Tail 로 데이터 뒤집을 때.
            else
            {
                // 현재 스크린 영역을 넘어서는 인덱스를 받아온다.
                int addHeight = 15;
				if (this.mMakeCount >= 7) {
		            addHeight = 0;
		        }
                // Moving forward, the index uses the bottom edge of the clip plus 15 per instance
                // when fewer than seven exist: offset 600, clip 500 and six instances give (600 +
                // 500 + 90) / 120 = 9.
                int index = (int)((-current.y + this.panel.baseClipRegion.w + (this.mMakeCount * addHeight)) / Grid.cellHeight);
                index = Mathf.Clamp(index, 0, (this.ItemCount - 1));

                if(this.Tail != null && this.Tail.Index != index && index >= this.mList.Count)
                {
                    this.HeadToTail();
                    this.SetIndexTailtoHead(index);
                    this.UpdatePosition2();
                }
            }
        }
        // Stored for the next call's direction test.
        this.mPrevPosition = current;
    }

    /// <summary>
    /// Each drag move passes through here, so recycling follows the content.
    /// </summary>
    public override void MoveRelative(Vector3 relative)
    {
        base.MoveRelative(relative);

        this.UpdateCurrentPosition();
    }

    /// <summary>
    /// Numbers the nodes upward from the head: headIndex 3 with seven nodes gives 3 to 9. The
    /// callback fires for each node even when its index is unchanged.
    /// </summary>
    public void SetIndexHeadtoTail(int headIndex)
    {
        UIListItem node = null;
        int index = -1;
        for(int i = 0; i < this.mList.Count; ++i)
        {
            index = i + headIndex;
            node = this.mList[i];            
            node.SetIndex(index);             
            mCallback(node, index);      
        }
    }

    /// <summary>
    /// Numbers the nodes downward from the tail: tailIndex 9 with seven nodes gives 9 at the tail
    /// and 3 at the head.
    /// </summary>
    public void SetIndexTailtoHead(int tailIndex)
    {
        UIListItem node = null;
        int index = -1;
        for(int i = 0 , max = mList.Count ; i< max ; ++i)
        {
            index = tailIndex - i;
            node = this.mList[max - i - 1];
            node.SetIndex(index);
            mCallback(node, index);
        }
    }

    /// <summary>
    /// Places each instance at its index times the cell size, using negative y in vertical layout
    /// and keeping its z.
    /// </summary>
    private void UpdatePosition2()
    {
        for(int i = 0; i < this.mList.Count; i++)
        {
            Transform t = this.mList[i].Target.transform;
            float localPositionZ = t.localPosition.z;
            if (Grid.arrangement == UIGrid.Arrangement.Horizontal)
            {
                t.localPosition = new Vector3(Grid.cellWidth * this.mList[i].Index,0,localPositionZ);
            }
            else
            {
                t.localPosition = new Vector3(0,-Grid.cellHeight * this.mList[i].Index, localPositionZ);
            }
        }
    }
    #endregion

    #region Add / Remove Item Method
    /// <summary>
    /// Unlinks the item, then shifts indexes so the chain stays consecutive. With nodes 3, 4, 5, 6
    /// and node 4 removed, 5 becomes 4 and 6 becomes 5, each refreshed through the callback. The
    /// removed instance is then either destroyed or reused at the head or the tail.
    /// </summary>
    public void RemoveItem(UIListItem item)
    {
        // 다음 아이템 이전 아이템 링킹을 해제함.
        if (item.Prev != null)
        {
            item.Prev.Next = item.Next;
        }
        if (item.Next != null)
        {
            item.Next.Prev = item.Prev;
        }

        // 인덱스 갱신.
        UIListItem node = item.Next as UIListItem;
        int curIndex = item.Index;
        while (node != null)
        {
            int tempIndex = node.Index;
            node.Index = curIndex;
            mCallback(node, node.Index);
            curIndex = tempIndex;
            node = node.Next as UIListItem;
        }

        // Taken before the removal, so the test below compares against the old tail.
        UIListItem tail = this.Tail;
        // 크기 갱신.
        this.mList.Remove(item);

        // 오브젝트 삭제를 안 할 수도 있다.
        if (this.ItemCount < this.mMinMakeCount)
        {
            // With fewer items than the minimum instance count, the instance is destroyed instead
            // of reused.
            DestroyImmediate(item.Target);
        }
        // 스크롤을 Head -> Tail 로 그린 상황
        else if (this.Head.Index > 0 && (item == tail || (this.Tail.Index >= this.ItemCount - 1)))
        {
            // 노드 관리 정상화
            this.Head.Prev = item;
            // Reuses the item as the new head, one index before the current head, then springs the
            // panel back into bounds.
            item.Next = this.Head;
            item.Prev = null;
            item.Index = this.Head.Index - 1;
            this.mList.Insert(0, item);

            // 콜백 정상화.
            this.mCallback(item, item.Index);

            Vector3 constraint = this.panel.CalculateConstrainOffset(this.bounds.min,this.bounds.max);
          
            SpringPanel.Begin(this.panel.gameObject, this.mTrans.localPosition + constraint, 13f,UpdateCurrentPosition);
            // 포지션 자동 갱신 됨.            
        }
        // 스크롤을 Tail -> Head 로 그린 상황
        else
        {
            // 노드 관리 정상화
            this.Tail.Next = item;
            // Otherwise reuses the item as the new tail, one index past the current tail.
            item.Prev = this.Tail;
            item.Next = null;
            item.Index = this.Tail.Index + 1;
            this.mList.Add(item);

            // 콜백 정상화.
            this.mCallback(item, item.Index);
        }
        this.UpdatePosition2();        
    }

    /// <summary>
    /// Destroys each instance's GameObject; the templates are not in mList, so they stay.
    /// </summary>
    public void RemoveAll()
    {        
        UIListItem listItem = null;
        for (int i = 0; i < mList.Count; i++)
        {
            listItem = mList[i];
            DestroyImmediate(listItem.Target);
        }
        mList.Clear();
    }

    // 리스트 컨트롤을 하다가 Add 할 수 있는 경우는, 실제로는 index - 1 의 리스트까지만 Add 할 수 있다.
    public void AddItem(int index)
    {
        return;
    }
    #endregion   
}
