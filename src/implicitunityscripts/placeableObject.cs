/*
 * Lets a board piece be picked up with the mouse, follow the cursor, and be dropped onto the
 * nearest suitable grid cell, while tracking hover and selection. OnMouseDown detaches the piece
 * from its grid and records where the drag began. Update then moves it by the mouse's screen
 * offset each frame until a button release calls endDragging, which searches friendly, spec and
 * special grids and hands the piece to the closest match. ForceDragged starts the same drag
 * without a click. Selecting one piece first unselects owned runics and shop pieces.
 */
using TMPro;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class placeableObject : MonoBehaviour
{
    public int tier = 1;
    public int star = 1;
    public float starUpMult = 2;
    /// <summary>
    /// World z the piece is lifted to while dragging; endDragging puts it back at -0.2.
    /// </summary>
    public float draggingAltitude = -0.3f;
    public string objectName = "";
    public GameObject iconImage;

    public bool selected = false;
    public bool hovered = false;

    public Color basecolor;

    public bool isdragging = false;

    public bool dragged = false;
    public bool forceDragging = false;

    public bool forceShift = false;

    /// <summary>
    /// Copy of isValidGrid from the grid the piece was last taken off.
    /// </summary>
    public bool leftGridValidity;

    /// <summary>
    /// Screen mouse position when the drag began; Update measures movement from it.
    /// </summary>
    protected Vector3 mousePos;

    /// <summary>
    /// Piece's screen position when the drag began, including depth in z.
    /// </summary>
    protected Vector3 oriScreenPos;

    public Camera theCamera;

    public GameObject gm;

    public gameManager gamemanager;
    public playerManager playermanager;
    public uiManager uimanager;

    public baseGrid placedgrid;

    public GameObject objectImage;

    public bool draggedOutSuccessful = true;
    public bool inShopOrLibrary = false;

    private Vector3 offset;

    /// <summary>
    /// Looks up scene objects by name; every other method relies on these references.
    /// </summary>
    protected void Start()
    {
        basecolor = iconImage.GetComponent<SpriteRenderer>().color;

        gm = GameObject.Find("gameManager");
        uimanager = gm.GetComponent<uiManager>();

        theCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        gamemanager = gm.GetComponent<gameManager>();
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
    }

    protected void Update()
    {
        
        // A left release ends the drag only while hovered and outside the shop or library, but a
        // right release always ends it.
        if(Input.GetMouseButtonUp(0) && !inShopOrLibrary && hovered && isdragging){
            endDragging();
        }
        if(Input.GetMouseButtonUp(1) && isdragging){
            
            endDragging();
        }

        
        if(isdragging){
            Vector3 diff = Input.mousePosition - mousePos;

            dragged = true;
            
            // dragged stays false while the mouse is still at its start point, unless the drag was
            // forced.
            if(Mathf.Abs(diff.x) < 1e-3 && Mathf.Abs(diff.y) < 1e-5 && !forceDragging){
                dragged = false;
            }
            
            // The start point plus the mouse offset, e.g. (400,300) moved by (+20,-10) gives
            // (420,290). The z from oriScreenPos keeps the piece at its drag depth.
            Vector3 newScreenPos = oriScreenPos + diff;
            Vector3 newPos = theCamera.ScreenToWorldPoint(newScreenPos);
            gameObject.transform.position = newPos;
        }

        // A right release over the piece also toggles selection, after any drag has already ended
        // above.
        if(hovered && Input.GetMouseButtonUp(1)){
                selectOrUnselect();
        }
    }


    public virtual void setImage()
    {
        
    }

    public virtual void selectOrUnselect()
    {
        // Saved first because the loops below may unselect this same piece.
        bool originalSelected = selected;

        foreach(runic r in playermanager.ownedRunics){
            if(r.selected){
                r.unselect();
            }
        }

        foreach(baseGrid g in gamemanager.shopGrids){
            if(g.placedObject != null){
                g.placedObject.unselect();
            }
        }
        if(!originalSelected){
            select();
        }else{
            unselect();
        }
    }

    public virtual void unselect()
    {
        selected = false;
    }
    public virtual void select()
    {
        // Advances the tutorial when tutorialState matches certain offsets from statusPrefix, some
        // also requiring a specific runicID. The 41 case applies even after the tutorial is done.
        if((playermanager.tutorialState == 10 + gameManager.statusPrefix || (playermanager.tutorialState == 17 + gameManager.statusPrefix && ((runic)this).runicID == "FrostElemental" || (playermanager.tutorialState == 33 + gameManager.statusPrefix && ((runic)this).runicID == "Skeleton Archer" ||(playermanager.tutorialState == 38 + gameManager.statusPrefix && ((runic)this).runicID == "Engineer" || playermanager.tutorialState == 26 + gameManager.statusPrefix)))) && !playermanager.doneTutorial || (playermanager.tutorialState == 41 + gameManager.statusPrefix && ((runic)this).runicID == "Skeleton Archer")){
            playermanager.narrativeStep();
        }
        selected = true;
    }

    protected virtual void OnMouseDown(){

        // Clicks are ignored while a piece is being force-dragged.
        if(gamemanager.isForceDragging){
            return;
        }
        
        
        mousePos = Input.mousePosition;

        oriScreenPos = theCamera.WorldToScreenPoint(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, draggingAltitude));

        bool grabbedSuccess = true;
        if(placedgrid != null){
            // The grid may refuse to release the piece; then no drag starts and placedgrid is
            // kept.
            grabbedSuccess = placedgrid.loseObject(this);
        }

        if(!grabbedSuccess){
            return;
        }

        if(placedgrid != null){
            leftGridValidity = placedgrid.isValidGrid;
        }

        placedgrid = null;

        if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)){
            forceShift = true;
        }

        startDragging();
    }

    public virtual void startDragging(){
        if(inShopOrLibrary){
            return;
        }
        isdragging = true;
        

        transform.position = new Vector3(transform.position.x, transform.position.y, draggingAltitude);

        gamemanager.isDraggingObject = true;
    }

    public virtual void endDragging(){
        Vector3 mouse_pos = utils.mouse2World(theCamera, Input.mousePosition);
        if(inShopOrLibrary){
            return;
        }

        // Any grid farther away than this is never chosen.
        float minDist = 100000;
        baseGrid grabGrid = null;

        baseGrid[,] friendly_grids = gamemanager.friendlyGrids;
        if(friendly_grids != null){
            for (int i = 0; i < friendly_grids.GetLength(0); i++)
            {
                for (int j = 0; j< friendly_grids.GetLength(1); j++)
                {
                    float dist = friendly_grids[i,j].distanceFrom(this.transform.position);
                    if(dist < minDist){
                        // A cell qualifies if it is empty, or if it is under the cursor after real
                        // movement. Later loops only take strictly closer cells, so friendly grids
                        // win ties.
                        if(friendly_grids[i,j].placedObject == null || (dragged && friendly_grids[i,j].isOnGrid(mouse_pos))){
                            minDist = dist;
                            grabGrid = friendly_grids[i,j];
                        }
                    }
                }
            }
        }

        baseGrid[,] spec_grids = gamemanager.specGrids;

        if(spec_grids != null){
            for (int i = 0; i < spec_grids.GetLength(0); i++)
            {
                for (int j = 0; j< spec_grids.GetLength(1); j++)
                {
                    float dist = spec_grids[i,j].distanceFrom(this.transform.position);
                    if(dist < minDist){
                        
                        if(spec_grids[i,j].placedObject == null || (dragged && spec_grids[i,j].isOnGrid(mouse_pos))){
                            minDist = dist;
                            grabGrid = spec_grids[i,j];
                        }
                    }
                }
            }
        }

        List<baseGrid> special_grids = gamemanager.specialGrids;

        if(special_grids != null){
            for (int i = 0; i < special_grids.Count; i++)
            {
                if(special_grids[i] != null && special_grids[i].canPlace){
                    float dist = special_grids[i].distanceFrom(this.transform.position);
                    if(dist < minDist){
                        // Special grids must allow placing and lie under the cursor, even when
                        // empty.
                        if(special_grids[i].isOnGrid(mouse_pos)){
                            minDist = dist;
                            grabGrid = special_grids[i];
                        }
                    }
                }
            }
        }

        // With no target the piece stays where it was dropped, placedgrid stays null, and the
        // gameManager drag flags are cleared only on this path.
        if(grabGrid != null)
        {
            gamemanager.isForceDragging = false;
            gamemanager.isDraggingObject = false;
            
            grabGrid.acceptObject(this);
        }
        
        isdragging = false;
        dragged = false;
        forceDragging = false;
        forceShift = false;
        // The piece drops back from drag altitude to its resting depth.
        transform.position = new Vector3(transform.position.x, transform.position.y, -0.2f);
    }

    public void OnMouseUp(){
    }
    
    public void OnMouseOver()
    {
        hovered = true;

        if(!selected){
            iconImage.GetComponent<SpriteRenderer>().color = Color.grey;
        }
        
    }

    public void OnMouseExit()
    {
        hovered = false;
        if(!selected){
            iconImage.GetComponent<SpriteRenderer>().color = basecolor;
        }
    }

    public Vector3 getPosition(){
        return transform.position;
    }

    public void ForceDragged(){
        print("force dragged");
        Vector3 curMousePos = utils.mouse2World(theCamera, Input.mousePosition);

        // The piece jumps to the cursor at drag altitude before the start points are recorded from
        // it.
        curMousePos.z = draggingAltitude;

        gameObject.transform.position = curMousePos;
		
        mousePos = Input.mousePosition;
        oriScreenPos = theCamera.WorldToScreenPoint(gameObject.transform.position);

		forceDragging = true;
		
		gamemanager.isForceDragging = true;
		startDragging();
		
		// Set after startDragging so endDragging can choose an occupied cell under the cursor.
		dragged = true;
		
    }

    public int calculatePrice(){
        // Buy price is (tier+1)², e.g. tier 2 gives 9.
        return (int) (Mathf.Pow(this.tier + 1, 2));
    }
    public float calculateSellPrice(){
        // Sell price triples per star above one, e.g. tier 2 at star 3 gives 9 × 9 = 81.
        return Mathf.Pow(this.tier + 1, 2) * Mathf.Pow(3, this.star-1);
    }
    public virtual void acquiredByPlayer(){

    }
    public virtual void applyGridEffects(int magnitude){
        
    }
    public virtual void resetBaseStats(){

    }
    public virtual void remove(){
        // Destroys the whole GameObject.
        Destroy(gameObject);
    }
}
