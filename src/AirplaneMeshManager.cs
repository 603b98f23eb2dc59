/*
 * Shows one of several child aircraft models on a plane object by turning renderers and particle
 * emitters on or off. On Awake, any object not tagged Enemy becomes the player, which uses the
 * shared static model choice, while enemies pick a model at random. For the player, Update then
 * turns the chosen model's emitters on or off to follow the throttle bar.
 */
using UnityEngine;

public class AirplaneMeshManager : MonoBehaviour
{
    /// <summary>
    /// Static, so the player's model choice is shared by every instance and kept when a new player
    /// object awakes.
    /// </summary>
    public static AirplaneMesh airplaneMesh = AirplaneMesh.F22;
    public GameObject[] airplanes;
    private ParticleEmitter[] selectedPlanePEs;
    int airplanesIndex = 1;
    private bool burnersSet = false;
    private bool burnersOn = true;
    private bool isPlayer;

    void Awake()
    {
        if (airplanes.Length <= 0)
        {
            Debug.Log("Error - missing airplanes");
            return;
        }

        // Any tag other than Enemy is replaced, so every object not marked as an enemy is treated
        // as the player.
        if (gameObject.tag != "Enemy")
            gameObject.tag = "Player";

        if (gameObject.tag == "Player")
        {
            isPlayer = true;
            selectMesh(airplaneMesh);
        }
        else
            changeToMesh(getIndex());
    }
    void Update()
    {
        if (selectedPlanePEs == null)
            return;

        if (isPlayer)
            matchBurnersWithThrottle();
    }

    public void selectMesh(AirplaneMesh desiredMesh)
    {
        airplaneMesh = desiredMesh;
        changeToMesh(getIndex());
    }
    /// <summary>
    /// Maps the player's chosen model to its slot in airplanes, or picks an enemy slot in [0,
    /// Length) because integer Random.Range excludes the upper bound. The result is also stored in
    /// airplanesIndex.
    /// </summary>
    int getIndex()
    {
        int index = 0;
        if (isPlayer)
        {
            switch (airplaneMesh)
            {
                case AirplaneMesh.F15:
                    index = 0;
                    break;
                case AirplaneMesh.F22:
                    index = 1;
                    break;
                case AirplaneMesh.F35:
                    index = 2;
                    break;
                case AirplaneMesh.J20:
                    index = 3;
                    break;
                case AirplaneMesh.PAK:
                    index = 4;
                    break;
                case AirplaneMesh.SU47:
                    index = 5;
                    break;
                default:
                    index = 1;
                    break;
            }
        }
        else
            index = Random.Range(0, airplanes.Length);


        airplanesIndex = index;
        return index;
    }

    private void changeToMesh(int i)
    {
        if (airplanes.Length <= 0)
            return;

        // An out-of-range slot falls back to the first model instead of throwing.
        if (i < 0 || i >= airplanes.Length)
        {
            i = 0;
            airplanesIndex = i;
        }

        //set animation
        if (isPlayer && airplanes[i].animation != null)
        {
            foreach (AnimationState anim in airplanes[i].animation)
            {
                anim.speed = .35f;
            }

            // The model's animation is slowed to 0.35 speed and handed to MoveAirplane; the burner
            // flags are reset so the first throttle reading decides the emitters.
            MoveAirplane.animation = airplanes[i].animation;
            burnersSet = false;
            burnersOn = true;
        }

        // Everything under this object is hidden and silenced first, then only the chosen model's
        // renderers are turned back on, so exactly that model shows.
        MeshRenderer[] allMR = gameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in allMR)
            mr.enabled = false;

        ParticleEmitter[] allPEs = gameObject.GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter pe in allPEs)
            pe.emit = false;

        MeshRenderer[] selectedPlaneMRs = airplanes[i].GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in selectedPlaneMRs)
            mr.enabled = true;

        selectedPlanePEs = airplanes[i].GetComponentsInChildren<ParticleEmitter>();
        // Enemies emit all the time; the player's emitters stay off until matchBurnersWithThrottle
        // turns them on.
        if (!isPlayer)
            foreach (var pe in selectedPlanePEs)
                pe.emit = true;
    }

    /// <summary>
    /// burnersSet and burnersOn always hold opposite values, so each branch fires once per crossing
    /// of the 4 mark. A bar position of 5 turns the emitters on, and they stay on until the
    /// position drops to 4 or below.
    /// </summary>
    private void matchBurnersWithThrottle()
    {
        if (selectedPlanePEs.Length > 0)
        {
            if (Throttle.throttleBarPos <= 4f && burnersSet && !burnersOn)
            {
                foreach (var pe in selectedPlanePEs)
                    pe.emit = false;
                burnersSet = false;
                burnersOn = true;
            }
            if (Throttle.throttleBarPos > 4f && !burnersSet && burnersOn)
            {
                foreach (var pe in selectedPlanePEs)
                    pe.emit = true;
                burnersSet = true;
                burnersOn = false;
            }
        }
    }
}
