/*
 * Runs the shop's fitting room: it builds one item per fashion under five category grids keyed by
 * Type "0" to "4", shows one Spine skeleton per category on the preview, and keeps a buff array
 * per category whose sums are written into the Global buff fields. Awake wires up the buttons, the
 * checkboxes and the grid lookups. Start then builds the preview skeletons before it loads the
 * role's held fashions, so their animations exist when they are shown. SetFashion and SetBuffs are
 * the public entry points that update the label, the dress state of the other items and the global
 * flags. Leaving through the back button or the recharge prompt saves the role's equipment,
 * rebuilds Global.HaveFashions and destroys this view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class for character pre-fitting animation and fitting in shop
/// </summary>
public class mainView_006_panel_fashion_new : MonoBehaviour 
{
	/// <summary>
	/// Static handle to the live instance, assigned in Awake; a later instance overwrites it.
	/// </summary>
	public static mainView_006_panel_fashion_new Init;
	/// <summary>
	/// Prefab to create fashion and parent node
	/// </summary>
	public GameObject fashionPrefab;
	/// <summary>
	/// Shop back button
	/// </summary>
	public GameObject backBtnGameObject;
	/// <summary>
	/// Category checkbox
	/// </summary>
	public UICheckbox hatUiCheckbox,tieUiCheckbox, clothesUiCheckbox, shoseUiCheckbox, umbrellaUiCheckbox;
	/// <summary>
	/// Category row and row components
	/// </summary>
	UIGrid hatUiGrid, tieUiGrid, clothesUiGrid, shoseUiGrid, umbrellaUiGrid;
	/// <summary>
	/// Base node of head clothing category
	/// </summary>
	public Transform hatTransform;
	/// <summary>
	/// Base node of tie clothing category
	/// </summary>
	public Transform tieTransform;
	/// <summary>
	/// Clothing costume category base node
	/// </summary>
	public Transform clothesTransform;
	/// <summary>
	/// Shoes clothing category base node
	/// </summary>
	public Transform shoseTransform;
	/// <summary>
	/// Umbrella clothing classification base node
	/// </summary>
	public Transform umbrellaTransform;
	/// <summary>
	/// Its draggablePanel is switched by the category checkbox handlers, so dragging scrolls only
	/// the visible category.
	/// </summary>
	public UIDragPanelContents mUiDragPanelContents;
	/// <summary>
	/// Indexed 0 to 4 in the same order as the category Types, so it needs at least five entries.
	/// </summary>
	public UIDraggablePanel[] MUiDraggablePanels;
	GameObject hatGameObject, tieGameObject, clothesGameObject, shoseGameObject,umbrellaGameObject;
	GameObject currentPanel;
	GameObject mainViewShopWindows;
	Transform contenTransform;
	/// <summary>
	/// Display special effects of clothing
	/// </summary>
	public UILabel mUiLabel;
	GlobalMethod mGlobalMethod;
	GameObject buyBtnGameObject;
	GameObject takeBtnGameObject;
	/// <summary>
	/// Current fashion data
	/// </summary>
	UiFashion fashion;
	/// <summary>
	/// Currently clothing
	/// </summary>
	GameObject fashGameObject;
	/// <summary>
	/// Gold digital rendering class
	/// </summary>
	StringToNumimage mStringToNumimage;
	Transform goldTransform;
	// Gold, life, slow, speed
	int[] buffs;
	/// <summary>
	/// Per category Type, the buff array {gold, life, slow, speed} of the fashion fitted in that
	/// category; TakeFashion sums these into the Global buff fields.
	/// </summary>
	Dictionary<string, int[]> fashionType;
	/// <summary>
	/// One skeleton per category, indexed by the numeric Type, filled by
	/// InitializeAnimationInStart.
	/// </summary>
	SkeletonAnimation[] fashionAnimations;
	/// <summary>
	/// Displays the parent node for the animation
	/// </summary>
	public Transform fashionAnimationTrans;
	public GameObject LeftBtnGameObject, RightBtnGameObject;
	public Transform GridTransform;
	public GameObject dragGO;
	public GameObject targetGO;
	UIGrid mUiGrid;
	/// <summary>
	/// Cached cell height of the scroll grid; MovePanel moves one cell per step.
	/// </summary>
	float GridCell;
	/// <summary>
	/// Filled in Start from GetComponentsInChildren, which also returns GridTransform itself, so
	/// entry 0 is the grid root.
	/// </summary>
	Transform[] gridTransforms;
	/// <summary>
	/// Position in gridTransforms, clamped by MovePanel to the array bounds; it starts at 0.
	/// </summary>
	int index;
	/// <summary>
	/// Set while a scroll tween runs and cleared in its onFinished, so clicks during a tween are
	/// ignored.
	/// </summary>
	bool isDrop;
	Transform currentTrans;
	void Awake()
	{
		Init = this;
		// GameObject.Find only returns active objects, so "Contents" and "goldPosition" must be
		// active when Awake runs.
		UIEventListener.Get (backBtnGameObject).onClick = ClickBack;
		hatUiCheckbox.onStateChange = OnStateChangeHat;
		tieUiCheckbox.onStateChange = OnStateChangeTie;
		clothesUiCheckbox.onStateChange = OnStateChangeClothes;
		shoseUiCheckbox.onStateChange = OnStateChangeShose;
		umbrellaUiCheckbox.onStateChange = OnStateChangeumbrella;

		hatUiGrid = hatTransform.GetComponent<UIGrid> ();
		tieUiGrid = tieTransform.GetComponent<UIGrid> ();
		clothesUiGrid = clothesTransform.GetComponent<UIGrid> ();
		shoseUiGrid = shoseTransform.GetComponent<UIGrid> ();
		umbrellaUiGrid = umbrellaTransform.GetComponent<UIGrid> ();

		hatGameObject = hatUiGrid.transform.parent.gameObject;
		tieGameObject = tieUiGrid.transform.parent.gameObject;
		clothesGameObject = clothesUiGrid.transform.parent.gameObject;
		shoseGameObject = shoseUiGrid.transform.parent.gameObject;
		umbrellaGameObject = umbrellaUiGrid.transform.parent.gameObject;

		contenTransform = GameObject.Find ("Contents").transform;

		mGlobalMethod = transform.GetComponent<GlobalMethod> ();


		mStringToNumimage = GetComponent<StringToNumimage> ();

		goldTransform = GameObject.Find ("goldPosition").transform;

		UIEventListener.Get (LeftBtnGameObject).onClick = ClickLeftBtn;
		UIEventListener.Get (RightBtnGameObject).onClick = ClickRightBtn;
		UIEventListener.Get (dragGO).onDrag = OnDrag;

		mUiGrid = GridTransform.GetComponent<UIGrid> ();
		GridCell = mUiGrid.cellHeight;

		// RechargeBtns is a serialized field declared lower in the class and needs two entries:
		// index 0 confirms, index 1 cancels.
		UIEventListener.Get (RechargeBtns [0]).onClick = OnClickRecharge;
		UIEventListener.Get (RechargeBtns [1]).onClick = OnClickRecharge;
	}
	void OnClickRecharge(GameObject go)
	{
		// The buttons are told apart by name, so the two must have different names.
		if (go.name.Equals (RechargeBtns [0].name)) {
			mGlobalMethod.CreateLoading (contenTransform);
			// Saves equipment first; the recharge view is opened only in the callback, after the
			// save returns.
			mGlobalMethod.SaveEquipped (Global.CurrentRole, OnClickRechargeYesCallback);

		} else if (go.name.Equals (RechargeBtns [1].name)) {
			NGUITools.SetActive (RechargeWindows, false);
		}
	}
	void OnClickRechargeYesCallback (Role mRole)
	{
		// The returned role replaces the current one only when its owner matches, so a reply for
		// another owner is ignored.
		if (mRole.owner.Equals(Global.CurrentRole.owner)) {
			Global.CurrentRole = mRole;
		}
		mGlobalMethod.DeleteLoading();

		GameObject win = Instantiate (mainviewUI.Init.rechargeViewWindows) as GameObject;
		win.transform.parent = mainviewUI.Init.contectsTransform;
		win.transform.localPosition = Vector3.zero;
		win.transform.localScale = Vector3.one;
		win = null;

		Dictionary<string,UiFashion> dict = new Dictionary<string, UiFashion> ();
		// Global.Fashions[str] throws if a held ID is missing, and dict.Add throws if two held
		// fashions share a Type, so this needs one held fashion per category.
		foreach (string str in Global.CurrentRole.HoldEntitys.Values) {
			UiFashion uiFasion = Global.Fashions [str];
			dict.Add (uiFasion.Type, uiFasion);

		}
		Global.HaveFashions = dict;
		// This view is destroyed after the recharge window is created, so the recharge view
		// replaces it.
		Destroy (gameObject);
	}
	void ClickRightBtn(GameObject go)
	{
		// A positive y goes to MovePanel's upward branch and scrolls one cell; with showCount 3 it
		// stops once three rows are left visible.
		MovePanel (new Vector2 (0, 5f), 0.2f, 3);
	}
	void ClickLeftBtn(GameObject go)
	{
		MovePanel (new Vector2 (0, -5f), 0.2f, 3);
	}
	void TakeFashion()
	{
		// The totals are rebuilt from zero every time, so removing a category from fashionType
		// also removes its buff.
		Global.goldBuff = 0; Global.lifeBuff = 0; Global.slowBuff = 0; Global.speedBuff = 0;

		foreach (int[] bfs in fashionType.Values) 
		{
			// Example: hat {10,0,0,0} and clothes {5,1,0,0} give goldBuff 15 and lifeBuff 1.
			Global.goldBuff += bfs [0];
			Global.lifeBuff += bfs [1];
			Global.slowBuff += bfs [2];
			Global.speedBuff += bfs [3];
		}

		// These only set flags; clearing one is left to SetBuffs when a category's array sums to
		// zero.
		if (fashionType.ContainsKey ("0")) 
		{
			Global.isHat = true;
		}
		if (fashionType.ContainsKey ("1")) 
		{
			Global.isTie = true;
		}
		if (fashionType.ContainsKey ("2")) 
		{
			Global.isClothes = true;
		}
		if (fashionType.ContainsKey ("3")) 
		{
			Global.isShose = true;
		}
		if (fashionType.ContainsKey ("4")) 
		{
			Global.isUmbrella = true;
		}
	}
	/// <summary>
	/// Set the current sum of gold
	/// </summary>
	public void SetCurrentMoney()
	{
		string strMoney = Global.CurrentRole.money.ToString ();
		// Draws the money as number images at goldTransform, which Start assigns as the target.
		mStringToNumimage.SetNumToImage (strMoney);

		mainviewUI.Init.SetDiamondNum(Global.CurrentRole.DiamondNum.ToString ());
	}
	void OnStateChangeumbrella(bool state)
	{
		// Only a checked box retargets scrolling; an unchecked one just hides its category.
		if (state) {
			targetGO = umbrellaGameObject;
			mUiDragPanelContents.draggablePanel = MUiDraggablePanels [4];
		}
		NGUITools.SetActive (umbrellaGameObject, state);
		
	}
	void OnStateChangeShose(bool state)
	{
		if (state) {
			targetGO = shoseGameObject;
			mUiDragPanelContents.draggablePanel = MUiDraggablePanels [3];
		}
		NGUITools.SetActive (shoseGameObject, state);
		
	}
	void OnStateChangeClothes(bool state)
	{
		if (state) {
			targetGO = clothesGameObject;
			mUiDragPanelContents.draggablePanel = MUiDraggablePanels [2];
		}
		NGUITools.SetActive (clothesGameObject, state);
		
	}
	void OnStateChangeTie(bool state)
	{
		if (state) {
			targetGO = tieGameObject;
			mUiDragPanelContents.draggablePanel = MUiDraggablePanels [1];
		}
		NGUITools.SetActive (tieGameObject, state);
		
	}
	void OnStateChangeHat(bool state)
	{
		if (state) {
			targetGO = hatGameObject;
			mUiDragPanelContents.draggablePanel = MUiDraggablePanels [0];
		}
		NGUITools.SetActive (hatGameObject, state);
		
	}
	void ClickBack(GameObject go)
	{
		// The back button follows the same save flow as the recharge confirm, but returns to the
		// first child of Contents.
		AudioController.Play ("24001");

		mGlobalMethod.CreateLoading (contenTransform);
		mGlobalMethod.SaveEquipped (Global.CurrentRole,SaveEquippedCallback);

	}
	void SaveEquippedCallback(Role mRole)
	{
		if (mRole.owner.Equals(Global.CurrentRole.owner)) {
			Global.CurrentRole = mRole;
		}
		mGlobalMethod.DeleteLoading();
		// Reactivates the view that was hidden under Contents before this one is destroyed.
		NGUITools.SetActive (contenTransform.GetChild (0).gameObject, true);
		Dictionary<string,UiFashion> dict = new Dictionary<string, UiFashion> ();
		foreach (string str in Global.CurrentRole.HoldEntitys.Values) {
			UiFashion uiFasion = Global.Fashions [str];
			dict.Add (uiFasion.Type, uiFasion);
		}
		Global.HaveFashions = dict;
		Destroy (gameObject);
	}
	// Use this for initialization
	void Start () 
	{
		// The calls below must keep this order: skeletons first, then fashionType is created, then
		// the held fashions fill it and show their skeletons.
		Global.CurrentViewGo = gameObject;
		InitializeAnimationInStart ();

		mStringToNumimage.TargeTransform = goldTransform;

		InitializeFashions ();
		buffs = new int[4];
		fashionType = new Dictionary<string, int[]> ();
		InitFashionAnimation ();
		// Read after the grid is set up, so later items added to the grid are not in the array.
		gridTransforms = GridTransform.GetComponentsInChildren<Transform> ();
	}
	/// <summary>
	/// Create clothing panel into the main page
	/// </summary>
	void InitializeFashions()
	{
		GameObject fashionGameObject;
		Transform spriteTransform;
		UIDragPanelContents uiDragPanelContents;

		// Every fashion in the catalogue gets an item named by its ID; an item whose Type is
		// outside 0 to 4 gets no parent.
		foreach (UiFashion fashion in Global.Fashions.Values) 
		{
			fashionGameObject = Instantiate (fashionPrefab)as GameObject;
			fashionGameObject.name=fashion.ID;

			spriteTransform = fashionGameObject.transform.FindChild ("Sprite (buff12)");
			uiDragPanelContents = spriteTransform.GetComponent<UIDragPanelContents> ();
			if (fashion.Type.Equals ("0")) 
			{
				fashionGameObject.transform.parent = hatTransform;
			}
			else if(fashion.Type.Equals("1"))
			{
				fashionGameObject.transform.parent = tieTransform;
			}
			else if(fashion.Type.Equals("2"))
			{
				fashionGameObject.transform.parent = clothesTransform;
			}
			else if(fashion.Type.Equals("3"))
			{
				fashionGameObject.transform.parent = shoseTransform;
			}
			else if(fashion.Type.Equals("4"))
			{
				fashionGameObject.transform.parent = umbrellaTransform;
			}
			fashionGameObject.transform.localPosition = Vector3.zero;
			fashionGameObject.transform.localScale = Vector3.one;
		}
		// Asks each NGUI grid to lay out its new children again.
		hatUiGrid.repositionNow = true;
		tieUiGrid.repositionNow = true;
		clothesUiGrid.repositionNow = true;
		shoseUiGrid.repositionNow = true;
		umbrellaUiGrid.repositionNow = true;
	}
	/// <summary>
	/// Set clothing related panels
	/// </summary>
	public void SetFashion(UiFashion mUiFashion,GameObject mGameObject)
	{
		string str = string.Empty;
		// Stats are compared as strings with "0", so only the exact text "0" hides a line.
		if (mUiFashion.Gold!="0") 
		{
			str = "金币数量: +" + mUiFashion.Gold;
		}
		if (mUiFashion.Life!="0") 
		{
			// A newline is added only when earlier text exists, so the label has no leading blank
			// line.
			if (string.IsNullOrEmpty (str)) {
				str = str + "生命上限: +" + mUiFashion.Life;
			} else {
				str = str + "\n生命上限: +" + mUiFashion.Life;
			}

		}
		if (mUiFashion.Slow!="0") 
		{
			if (string.IsNullOrEmpty (str)) {
				str = str + "减速效果: -" + mUiFashion.Slow +"%";
			} else {
				str = str + "\n减速效果: -" + mUiFashion.Slow +"%";
			}
		}
		if (mUiFashion.Speed!="0") 
		{
			if (string.IsNullOrEmpty (str)) {
				str = str + "加速时间: +" + mUiFashion.Speed;
			} else {
				str = str + "\n加速时间: +" + mUiFashion.Speed;
			}
		}
		// "empty" marks a fashion with no special effect.
		if (mUiFashion.Description!="empty") 
		{
			if (string.IsNullOrEmpty (str)) {
				str = str + "特殊效果: +" + mUiFashion.Description;
			} else {
				str = str + "\n特殊效果: +" + mUiFashion.Description;
			}
		}
		mUiLabel.text = str;
		fashion = mUiFashion;
		fashGameObject = mGameObject;

		// The label is set before the dress states of the other items are updated.
		SetCurrentFashion (mUiFashion);
	}
	/// <summary>
	/// Gets the buffs that are fitted on the character
	/// </summary>
	public void SetBuffs(string type,int[] buffs,bool dress)
	{
		// Adds the category or replaces it, so each Type keeps only its latest array.
		if (!fashionType.ContainsKey (type)) {
			fashionType.Add (type, buffs);

		} else {
			fashionType [type] = buffs;
		}
		if (dress) {
			TakeFashion ();
			int iBuffs = 0;
			for (int i = 0, j = buffs.Length; i < j; i++) {
				iBuffs += buffs [i];
			}
			// Example: SetBuffs("2", {0,0,0,0}, true) keeps key "2", so TakeFashion sets isClothes
			// true and this branch then sets it back to false.
			if (iBuffs==0) {
				if (type.Equals ("0")) {
					Global.isHat = false;
				} else if (type.Equals ("1")) {
					Global.isTie = false;
				} else if (type.Equals ("2")) {
					Global.isClothes = false;
				} else if (type.Equals ("3")) {
					Global.isShose = false;
				} else if (type.Equals ("4")) {
					Global.isUmbrella = false;
				}
			}
		}
	}
	/// <summary>
	/// Set up the currently purchased that the cost units dressed 
	/// </summary>
	void SetCurrentFashion(UiFashion mUiFashion)
	{
		if (mUiFashion.Type.Equals ("0")) {
			// Only an owned fashion becomes the category's stored current one; a fitted but
			// unowned item leaves it unchanged.
			if (mUiFashion.Own) {
				Global.HatUiFashion = mUiFashion;
			}
			FashionManager[] managers = hatTransform.GetComponentsInChildren<FashionManager> ();
			for (int i = 0; i < managers.Length; i++) {
				// Other items lose their dress state unless they are the stored current fashion;
				// if nothing is stored yet, none is cleared. Every item then has SelectFashion
				// called on it.
				if (managers [i].MUiFashion!=mUiFashion &&Global.HatUiFashion!=null&&	!managers [i].MUiFashion.ID.Equals (Global.HatUiFashion.ID)) {
					managers [i].SetDressState (false);
				}
				managers [i].SelectFashion ();
			}
		} else if (mUiFashion.Type.Equals ("1")) {
			if (mUiFashion.Own) {
				Global.TieUiFashion = mUiFashion;
			}
			FashionManager[] managers = tieTransform.GetComponentsInChildren<FashionManager> ();
			for (int i = 0; i < managers.Length; i++) {
				if (managers [i].MUiFashion!=mUiFashion &&Global.TieUiFashion!=null&&	!managers [i].MUiFashion.ID.Equals (Global.TieUiFashion.ID)) {
					managers [i].SetDressState (false);
				}
				managers [i].SelectFashion ();
			}
		} else if (mUiFashion.Type.Equals ("2")) {
			if (mUiFashion.Own) {
				Global.ClothesUiFashion = mUiFashion;
			}
			FashionManager[] managers = clothesTransform.GetComponentsInChildren<FashionManager> ();
			for (int i = 0; i < managers.Length; i++) {
				if (managers [i].MUiFashion!=mUiFashion &&Global.ClothesUiFashion!=null&&	!managers [i].MUiFashion.ID.Equals (Global.ClothesUiFashion.ID)) {
					managers [i].SetDressState (false);
				}
				managers [i].SelectFashion ();
			}
		} else if (mUiFashion.Type.Equals ("3")) {
			if (mUiFashion.Own) {
				Global.ShoseUiFashion = mUiFashion;
			}
			FashionManager[] managers = shoseTransform.GetComponentsInChildren<FashionManager> ();
			for (int i = 0; i < managers.Length; i++) {
				if (managers [i].MUiFashion!=mUiFashion &&Global.ShoseUiFashion!=null&&	!managers [i].MUiFashion.ID.Equals (Global.ShoseUiFashion.ID)) {
					managers [i].SetDressState (false);
				}
				managers [i].SelectFashion ();
			}
		}else if (mUiFashion.Type.Equals ("4")) {
			if (mUiFashion.Own) {
				Global.UmbrellaUiFashion = mUiFashion;
			}
			FashionManager[] managers = umbrellaTransform.GetComponentsInChildren<FashionManager> ();
			for (int i = 0; i < managers.Length; i++) {
				if (managers [i].MUiFashion!=mUiFashion &&Global.UmbrellaUiFashion!=null&&	!managers [i].MUiFashion.ID.Equals (Global.UmbrellaUiFashion.ID)) {
					managers [i].SetDressState (false);
				}
				managers [i].SelectFashion ();
			}
		}
	}
	void InitFashionAnimation()
	{
		foreach (string str in Global.CurrentRole.HoldEntitys.Values) 
		{
			UiFashion uiFasion = Global.Fashions[str];
			// Convert.ToInt32 throws on non-numeric stat text; the order gold, life, slow, speed
			// matches TakeFashion's indexes.
			int[] bfs = {Convert.ToInt32(uiFasion.Gold),Convert.ToInt32(uiFasion.Life),Convert.ToInt32(uiFasion.Slow),Convert.ToInt32(uiFasion.Speed)};
			if (!fashionType.ContainsKey (uiFasion.Type)) {
				fashionType.Add (uiFasion.Type, bfs);

			} else {
				fashionType [uiFasion.Type] = bfs;
			}
			// Needs fashionAnimations, so InitializeAnimationInStart must run first.
			SetCurrentAnimation (uiFasion,true);
		}
	}
	/// <summary>
	/// Set the current player action
	/// </summary>
	public void SetCurrentAnimation(UiFashion mUiFashion,bool isDress)
	{
		// The numeric Type indexes fashionAnimations, so the prefab keyed by the same number must
		// belong to that category.
		int type = Convert.ToInt32 (mUiFashion.Type);

		if (isDress) {
			NGUITools.SetActive ( fashionAnimations [type].gameObject, true);
			// The skin name is "0" followed by the colour, for example Color "3" gives "03".
			string skin = "0"+mUiFashion.Color;
			fashionAnimations [type].skeleton.SetSkin (skin);
			// Resets the skeleton to its setup pose after the skin change, so the new skin's
			// attachments are shown.
			fashionAnimations [type].skeleton.SetToSetupPose();
		} else {
			NGUITools.SetActive ( fashionAnimations [type].gameObject, false);
		}
	}
	/// <summary>
	/// Initialize the animation with the clothing prefab
	/// </summary>
	void InitializeAnimationInStart()
	{
		// Prefabs are looked up by the keys "0" to count-1, so the keys must be continuous.
		int count = Global.AnimationPrefabInShop.Count;
		GameObject tempGameObject = null;
		SkeletonAnimation skeletonAnimation = null;
		string animationName = string.Empty;
		fashionAnimations = new SkeletonAnimation[count];
		Vector3 vector3 = new Vector3 (0f,0f,-2f);
		for (int i = 0; i < count; i++) {
			animationName = Global.AnimationPrefabInShop [i.ToString ()].name;
			tempGameObject = Instantiate (Global.AnimationPrefabInShop [i.ToString ()])as GameObject;
			tempGameObject.transform.parent = fashionAnimationTrans;
			// From index 4 on, z is -1 instead of -2, which gives that layer a different depth on
			// the preview.
			if(i==4){vector3 = new Vector3(0f,0f,-1f);}
			tempGameObject.transform.localPosition = vector3;
			tempGameObject.transform.localScale = Vector3.one;
			tempGameObject.name = animationName;
			skeletonAnimation = tempGameObject.GetComponent<SkeletonAnimation> ();
			fashionAnimations [i] = skeletonAnimation;

			// Every skeleton starts hidden; InitFashionAnimation shows only the categories the
			// role holds.
			NGUITools.SetActive ( fashionAnimations [i].gameObject, false);
		}
	}
	void OnDrag(GameObject go,Vector2 delta)
	{
	}
	public void MovePanel(Vector2 delta,float duration,int showCount)
	{
		// Small deltas are ignored; the buttons pass 5 or -5.
		if (Mathf.Abs (delta.y) < 0.2f) {
			return;
		}
		Vector3 pos = targetGO.transform.localPosition;

		if (!isDrop) {
			isDrop = true;
			// Upper stop: with GridCell 100, five children and showCount 3, Y is 200.
			float Y = GridCell * (mUiGrid.transform.childCount - showCount);
			// Negative delta moves down one cell and stops at y 0. index stays clamped to
			// gridTransforms bounds.
			if (delta.y < 0) {
				if (pos.y <= 0) {
					isDrop = false;
					return;
				}
				index++;
				if (index > gridTransforms.Length - 1) {
					index = gridTransforms.Length - 1;
				}
				currentTrans = gridTransforms [index];
				TweenPosition tweenPosition = TweenPosition.Begin (targetGO, duration, new Vector3(pos.x,pos.y-GridCell,pos.z));
				tweenPosition.onFinished = (UITweener tween) => {
					isDrop = false;
				};
			} else {
				// Positive delta moves targetGO up one cell and stops once pos.y reaches Y.
				if (pos.y >= Y) {
					isDrop = false;
					return;
				}
				index--;
				if (index < 0) {
					index = 0;
				}
				currentTrans = gridTransforms [index];
				TweenPosition tweenPosition = TweenPosition.Begin (targetGO, duration, new Vector3(pos.x,pos.y+GridCell,pos.z));
				tweenPosition.onFinished = (UITweener tween) => {
					isDrop = false;
				};
			}
		}
	}

	public GameObject RechargeWindows;
	public GameObject[] RechargeBtns;
	public UISprite RechargeTip;


	public void ShowRecharge(bool state)
	{
		NGUITools.SetActive (RechargeWindows, true);
		// state true picks the first sprite name and false the second; MakePixelPerfect then
		// resizes the sprite to that image.
		RechargeTip.spriteName = state ? "zuanshibuzuchongzhi" : "jinbibuzuduihuan";
		RechargeTip.MakePixelPerfect ();
	}
}
