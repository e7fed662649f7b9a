/*
 * Controls one segment of a GroveKeeperAttack root chain from growth to despawn. Initialize,
 * called by the controller right after spawning, stores the chain index, id and parent id, aims
 * the segment at the house and registers rootStart as an enemy. One second after Start, Grow
 * stretches the segment until it asks the controller for the next node. Killing a node despawns
 * its siblings and descendants through the shared rootsList, then may ask the controller to
 * regrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class RootBehaviour : MonoBehaviour
{
    public HP_Canvas hp_canvas;
    public GameObject crystal;
    
    public GroveKeeperAttack attackController;
    
    public GameObject rootStart;

    public Transform nextNodePosition;

    public RootState rootState;

    public int nodeId;

    public int globalListIndex;

    public int parentId;

    /// <summary>
    /// Set in Start and cleared by StopGrowing. Once false, Grow ends without spawning a child.
    /// </summary>
    private bool _canCreateChild;

    /// <summary>
    /// Lets KillChildren skip nodes whose kill routine is already running.
    /// </summary>
    public bool alreadyBeingKilled;
    
    public void Initialize(GroveKeeperAttack attackController, int nodeId, int globalListIndex, int randomRotation, int parentId)
    {
        this.attackController = attackController;
        
        this.nodeId = nodeId;

        this.globalListIndex = globalListIndex;

        this.parentId = parentId;

        SetEulerAngles(randomRotation);
        
        GameController.gameControllerBehaviour.AddEnemyToList(rootStart);   
    }

    private void Start()
    {
        Invoke(nameof(StartGrowing), 1f);
        _canCreateChild = true;
    }

    /// <summary>
    /// Detaches the HP canvas and turns the root towards the house, offset by the given angle
    /// unless the root is already close to the house.
    /// </summary>
    public void SetEulerAngles(int random)
    {
        if (hp_canvas)
        {
            // Unparenting keeps the canvas from turning with the root. It also means OnDestroy
            // must destroy the canvas explicitly.
            hp_canvas.transform.SetParent(null);
            hp_canvas.transform.rotation = Quaternion.Euler(30f, 45f, 0);
        }

        var houseTargetPos = new Vector3(GameController.houseTarget.transform.position.x, transform.position.y,
            GameController.houseTarget.transform.position.z);
        transform.LookAt(houseTargetPos);

        // Within 30 units of the house the random offset is dropped, so the last segments head
        // straight at it.
        if (Vector3.Distance(transform.position, houseTargetPos) < 30)
        {
            random = 0;
        }

        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y + random , transform.localEulerAngles.z);
    }

    IEnumerator Grow()
    {
        while (rootState == RootState.Growing)
        {
            // Adds 0.1 to scale x every 0.2 seconds. Starting from an x of 1, it reaches 2 after
            // ten steps, about two seconds.
            rootStart.transform.localScale += new Vector3(0.1f, 0, 0);
            if (rootStart.transform.localScale.x >= 2 && _canCreateChild)
            {
                rootState = RootState.Idle;
                // Spawns one follow-up node (plus a possible fork sibling), then stays idle.
                attackController.SpawnNewNode(nextNodePosition.position, globalListIndex, nodeId);
                yield break;
            }

            if (!_canCreateChild)
            {
                rootState = RootState.Idle;
                yield break;
            }

            yield return new WaitForSeconds(0.2f);
        }
    }

    public void StartGrowing()
    {
        rootState = RootState.Growing;
        StartCoroutine(Grow());
    }

    public void StopGrowing()
    {
        _canCreateChild = false;
    }

    public void KillThisRoot(bool notifyParent)
    {
        alreadyBeingKilled = true;
        StartCoroutine(KillThisRootRoutine(notifyParent));
    }

    public IEnumerator KillThisRootRoutine(bool notifyParent)
    {
        if (hp_canvas != null)
        {
            hp_canvas.gameObject.SetActive(false);
        }
        gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("Despawn", true);
        
        if (attackController.rootsList[globalListIndex].Count != 0)
        {
            // Siblings are chain members sharing this node's parentId, and that match includes
            // this node itself.
            var _listOfBrothers = attackController.rootsList[globalListIndex].FindAll(x => x != null && x.GetComponent<RootBehaviour>().parentId == parentId);

            for (int i = 0; i < _listOfBrothers.Count; i++)
            {
                if (_listOfBrothers[i] != null)
                {
                    StartCoroutine(_listOfBrothers[i].GetComponent<RootBehaviour>().KillMeAsABrother());
                }
            }

        }

        // Children are killed without notifying the controller, so only the node killed through
        // KillThisRoot can trigger regrowth.
        KillChildren();
        
        rootState = RootState.Dead;
        yield return new WaitForSeconds(3f);
        if (notifyParent)
        {
            attackController.NodeKilled(globalListIndex, parentId); 
        }
        StopAllCoroutines();
        // Removes the same rootStart object that Initialize registered.
        GameController.gameControllerBehaviour.RemoveEnemyFromList(rootStart);
        if (this.gameObject != null)
        {
            Destroy(this.gameObject);
        }
        
    }

    public void KillChildren()
    {
        var _listOfChildren = attackController.rootsList[globalListIndex].FindAll(x => x != null && x.GetComponent<RootBehaviour>().parentId == nodeId);

        for (int i = 0; i < _listOfChildren.Count; i++)
        {
            if (_listOfChildren[i] != null)
            {
                if (!_listOfChildren[i].GetComponent<RootBehaviour>().alreadyBeingKilled)
                {
                    StartCoroutine(_listOfChildren[i].GetComponent<RootBehaviour>().KillThisRootRoutine(false));    
                }
            }
        }
    }

    public IEnumerator KillMeAsABrother()
    {
        // Despawns this node and its descendants after three seconds, without notifying the
        // controller.
        gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("Despawn", true);
        KillChildren();
        
        rootState = RootState.Dead;
        yield return new WaitForSeconds(3f);
        Destroy(this.gameObject);
    }

    public void HideHpCanvasAndCrystal()
    {
        if (hp_canvas)
        {
            hp_canvas.gameObject.SetActive(false);
        }
        // crystal must be assigned, while the canvas is optional.
        crystal.gameObject.SetActive(false);
    }

    public void BossKilled()
    {
        StartCoroutine(KillThisRootRoutine(false));
    }
    private void OnDestroy()
    {
        // The canvas was unparented in SetEulerAngles, so it is not destroyed along with this
        // object.
        if (hp_canvas != null)
        {
            Destroy(hp_canvas.gameObject);
        }
        StopAllCoroutines();
    }
}
