/// <summary>
/// Sends a captured piece to a free slot in its side's graveyard and glides it there. Update does
/// nothing until DIE is true. On the first such frame, guarded by onceOnDIE, it renames the object
/// "Dead" and finds DiePointW or DiePointB by ColorWhite. It hides the model2D renderer when
/// Scriptings reports GameOMode 2, then claims a PlaceN child chosen by figureType and stores that
/// child's position in DiePoint. On later frames it slerps toward DiePoint and clears DIE once
/// within 0.1 units.
/// </summary>
[System.Serializable]
public class pieceDie : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Chooses the graveyard: true uses the object named DiePointW, false uses DiePointB.
    /// </summary>
    public bool ColorWhite;
    /// <summary>
    /// Nothing in this class sets this true. While it is true, Update moves the piece, and it is
    /// cleared when the piece arrives.
    /// </summary>
    public bool DIE;
    /// <summary>
    /// Guards the one-time slot claim so that a dying piece reserves only one deadPoint. It is
    /// never set back to true here, so raising DIE a second time moves the piece toward the same
    /// DiePoint without claiming again.
    /// </summary>
    public bool onceOnDIE;
    /// <summary>
    /// Matched exactly against "pawn", "oponents_knight", "knight", "bishop", "rook" and "queen".
    /// Any other value claims no slot and leaves DiePoint unchanged.
    /// </summary>
    public string figureType;
    /// <summary>
    /// Target position of the claimed graveyard slot. It is written once during the claim and then
    /// read every frame while moving.
    /// </summary>
    public UnityEngine.Vector3 DiePoint;
    public pieceDie()
    {
        // Starts armed so that the first frame with DIE set performs the slot claim.
        onceOnDIE = true;
    }
    /// <summary>
    /// Runs every frame but works only while DIE is true. The claim step must run before the
    /// movement step, because the movement step reads DiePoint.
    /// </summary>
    public virtual void Update()
    {
        if (DIE)
        {
            UnityEngine.GameObject graveYard = null;
            float distance;
            distance = default(float);
            // Clearing the flag inside this block keeps later frames out of the search, so the
            // piece keeps its claimed slot. Without it, each frame would claim another free slot.
            if (onceOnDIE)
            {
                transform.name = "Dead";
                onceOnDIE = false;
                if (ColorWhite)
                {
                    graveYard = UnityEngine.GameObject.Find("DiePointW");
                }
                else
                {
                    graveYard = UnityEngine.GameObject.Find("DiePointB");
                }
                // In GameOMode 2 the child model2D is hidden on death. It is looked up by name, so
                // this step needs a Scriptings component on the object named Script2 and a child
                // named model2D.
                if (((Scriptings)UnityEngine.GameObject.Find("Script2").GetComponent(typeof(Scriptings))).GameOMode == 2)
                {
                    ((UnityEngine.Renderer)((UnityEngine.Component)this.transform.Find("model2D")).gameObject.GetComponent(typeof(UnityEngine.Renderer))).enabled = false;
                }
                // Each piece kind first tries its own fixed slots, then falls back to the first
                // free slot among Place1 to Place8. For example, a knight tries Place10, then
                // Place15, then the shared row.
                switch (this.figureType)
                {
                    case "pawn":

                        {
                            int x;
                            x = 1;
                            // Scans Place1 to Place8 in order and takes the first slot whose
                            // holded is false. If all eight are held, DiePoint is left as it was.
                            while (x <= 8)
                            {
                                // A slot is free only while holded is false. Setting holded right
                                // after reading it keeps a later dying piece from reusing the same
                                // slot.
                                if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded)
                                {
                                    // The position is copied first, then the slot is marked as
                                    // held, and the dead object is recorded in killed.
                                    this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).transform.position;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                                    // This break leaves only the while loop. The break after the
                                    // loop is the one that leaves the switch.
                                    break;
                                }
                                x = x + 1;
                            }
                            break;
                        }
                    case "oponents_knight":
                    // Both knight names share the same slot order: Place10, then Place15, then the
                    // shared row.
                    case "knight":
                        if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place10")).gameObject.GetComponent(typeof(deadPoint))).holded)
                        {
                            this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find("Place10")).transform.position;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place10")).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place10")).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                        }
                        else if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place15")).gameObject.GetComponent(typeof(deadPoint))).holded)
                        {
                            this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find("Place15")).transform.position;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place15")).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place15")).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                        }
                        else
                        {
                            // Fallback used when both knight slots are already held by earlier
                            // captures.
                            int x;
                            x = 1;
                            while (x <= 8)
                            {
                                if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded)
                                {
                                    this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).transform.position;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                                    break;
                                }
                                x = x + 1;
                            }
                        }
                        break;
                    case "bishop":
                        // Bishops try Place11, then Place14, then the shared Place1 to Place8 row.
                        if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place11")).gameObject.GetComponent(typeof(deadPoint))).holded)
                        {
                            this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find("Place11")).transform.position;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place11")).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place11")).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                        }
                        else if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place14")).gameObject.GetComponent(typeof(deadPoint))).holded)
                        {
                            this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find("Place14")).transform.position;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place14")).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place14")).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                        }
                        else
                        {
                            // Fallback used when both bishop slots are already held.
                            int x;
                            x = 1;
                            while (x <= 8)
                            {
                                if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded)
                                {
                                    this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).transform.position;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                                    break;
                                }
                                x = x + 1;
                            }
                        }
                        break;

                    case "rook":
                        // Rooks try Place9, then Place16, then the shared Place1 to Place8 row.
                        if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place9")).gameObject.GetComponent(typeof(deadPoint))).holded)
                        {
                            this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find("Place9")).transform.position;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place9")).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place9")).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                        }
                        else if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place16")).gameObject.GetComponent(typeof(deadPoint))).holded)
                        {
                            this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find("Place16")).transform.position;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place16")).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place16")).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                        }
                        else
                        {
                            // Fallback used when both rook slots are already held.
                            int x;
                            x = 1;
                            while (x <= 8)
                            {
                                if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded)
                                {
                                    this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).transform.position;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                                    break;
                                }

                                x = x + 1;
                            }
                        }
                        break;
                    case "queen":
                        // The queen has a single own slot, Place13, and otherwise uses the shared
                        // row.
                        if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place13")).gameObject.GetComponent(typeof(deadPoint))).holded)
                        {
                            this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find("Place13")).transform.position;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place13")).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                            ((deadPoint)((UnityEngine.Component)graveYard.transform.Find("Place13")).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                        }
                        else
                        {
                            // Fallback used when Place13 is already held.
                            int x;
                            x = 1;
                            while (x <= 8)
                            {
                                if (!((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded)
                                {
                                    this.DiePoint = ((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).transform.position;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).holded = true;
                                    ((deadPoint)((UnityEngine.Component)graveYard.transform.Find(("Place" + x))).gameObject.GetComponent(typeof(deadPoint))).killed = ((UnityEngine.Component)this).gameObject;
                                    break;
                                }
                                x = x + 1;
                            }
                        }
                        break;
                }
            }
            // Computed every frame while DIE is true, including the claim frame, so movement
            // starts on the same frame as the claim.
            distance = UnityEngine.Vector3.Distance(this.transform.position, this.DiePoint);
            // The 0.1 threshold ends the move without snapping, so the piece can come to rest up
            // to 0.1 units away from DiePoint.
            if (distance > 0.1f)
            {
                // The step uses t = 2 × deltaTime, so each frame covers a fraction of the
                // remaining gap rather than a fixed distance. At 60 fps, t is about 0.033, so
                // about 3.3% of what is left is covered per frame, and the approach slows as the
                // piece nears the slot. Vector3.Slerp interpolates direction and length about the
                // world origin, so the path is an arc, not a straight line.
                this.transform.position = UnityEngine.Vector3.Slerp(this.transform.position, this.DiePoint, 2 * UnityEngine.Time.deltaTime);
            }
            else
            {
                // Clearing DIE stops all further work in Update. Because onceOnDIE stays false,
                // the piece will not claim another slot.
                DIE = false;
            }
        }
    }
    public virtual void Main() { }
}
