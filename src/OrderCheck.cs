using UnityEngine;

/// <summary>
/// Depth sorting: sortingOrder grows as z decreases, at 100 per world unit. With StartingOrder 5
/// and z = -2.35, the order is 5 + 235 = 240.
/// </summary>
public class OrderCheck : MonoBehaviour
{
    public int StartingOrder;
    public bool IsParticleSys;
    public bool IsText;
    public bool IsTrail;
    private TrailRenderer _trailRenderer;
    private MeshRenderer _meshRenderer;
    private SpriteRenderer _spriteRenderer;
    private ParticleSystemRenderer _particleSystemRenderer;
    private bool _isServer;
    // Start is called before the first frame update
    void Start()
    {
        // If no flag is set, a SpriteRenderer is assumed to be present. The flags are not
        // exclusive, so when several are set the last matched renderer's order becomes
        // StartingOrder.
        if(IsParticleSys == false && IsText == false && IsTrail == false)
        {
            _spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            StartingOrder = gameObject.GetComponent<SpriteRenderer>().sortingOrder;
        }
        
        if(IsParticleSys == true)
        {
            if(gameObject.GetComponent<ParticleSystemRenderer>())
            {
                _particleSystemRenderer = gameObject.GetComponent<ParticleSystemRenderer>();
                StartingOrder = gameObject.GetComponent<ParticleSystemRenderer>().sortingOrder;
            }
        }

        if(IsText == true)
        {
            _meshRenderer = gameObject.GetComponent<MeshRenderer>();
            StartingOrder = gameObject.GetComponent<MeshRenderer>().sortingOrder;
        }

        if(IsTrail == true)
        {
            _trailRenderer = gameObject.GetComponent<TrailRenderer>();
            StartingOrder = gameObject.GetComponent<TrailRenderer>().sortingOrder;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // _isServer is never assigned here, so it stays false and sorting always runs.
        if (_isServer) return;
        
        if(IsParticleSys == false && IsText == false && IsTrail == false)
        {
            // The cast truncates toward zero, so objects less than 0.01 units apart share the same
            // order.
            _spriteRenderer.sortingOrder = StartingOrder + (int)(transform.position.z*-100);
        }
        
        if(IsParticleSys == true)
        {
            if(_particleSystemRenderer != null)
            {
                _particleSystemRenderer.sortingOrder = StartingOrder + (int)(transform.position.z*-100);
            }
        }

        if(IsText == true)
        {
            _meshRenderer.sortingOrder = StartingOrder + (int)(transform.position.z*-100);
        }

        if(IsTrail == true)
        {
            _trailRenderer.sortingOrder = StartingOrder + (int)(transform.position.z*-100);
        }
    }
}
