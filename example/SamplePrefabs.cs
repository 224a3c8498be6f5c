// Host: the prefabs SampleScene hands to its scripts: blocks, core, hazards, drill abilities, effects and rows.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the template objects the sample scene hands to its scripts. The helpers Obj, Art, Sound,
/// Ball and Body add a named object, sprite, audio clip, sphere collider or Rigidbody. Solid
/// combines them into a block-tagged collider on layer 8 carrying a blockdata with health, max
/// health and amount 1, and Block, Core, Enemy and the meteor's satellites start from it. Each
/// public builder except Obj, Art and Sound returns Engine.Prefab of its root. Explosion, Grenade,
/// Missile, Drone, Orbital, MicroDrill and Gas take an earlier prefab as input, so the caller must
/// build that one first.
/// </summary>
public static class SamplePrefabs
{
    /// <summary>
    /// Solid puts every block on this layer, and each 1 &lt;&lt; BlockLayer mask below (value 256)
    /// selects exactly that layer.
    /// </summary>
    public const int BlockLayer = 8;

    /// <summary>
    /// Passing active false lets a child start hidden, as the orbital's first impact object does.
    /// </summary>
    public static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject g = Managers.Go(name, parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The sprite is named after the object, so the object name and the art name always match.
    /// </summary>
    public static GameObject Art(string name, Transform parent, bool active = true)
    {
        GameObject g = Obj(name, parent, active);
        g.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return g;
    }

    public static AudioSource Sound(string name, Transform parent)
    {
        AudioSource a = Obj(name, parent).AddComponent<AudioSource>();
        a.clip = new AudioClip(name);
        return a;
    }

    static SphereCollider Ball(GameObject g, float radius, bool trigger)
    {
        SphereCollider c = g.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    static Rigidbody Body(GameObject g, float drag)
    {
        Rigidbody rb = g.AddComponent<Rigidbody>();
        rb.drag = drag;
        return rb;
    }

    /// <summary>
    /// Unlike the trigger colliders on the projectiles below, a block's collider is solid. The
    /// blockdata starts at health 1 of 1 with amount 1, and Enemy raises the health to 20.
    /// </summary>
    static GameObject Solid(string name, Transform parent, float radius)
    {
        GameObject g = Art(name, parent);
        g.tag = "block";
        g.layer = BlockLayer;
        Ball(g, radius, false);
        blockdata b = g.AddComponent<blockdata>();
        b.name = name;
        b.health = 1;
        b.maxhealth = 1;
        b.amount = 1;
        return g;
    }

    public static GameObject Block()
    {
        return Engine.Prefab(Solid("block", null, 0.5f));
    }

    /// <summary>
    /// The core's radius is 1.5, three times a block's 0.5, and its coresizee points at the same
    /// object's blockdata and renderer.
    /// </summary>
    public static GameObject Core()
    {
        GameObject g = Solid("core", null, 1.5f);
        coresizee c = g.AddComponent<coresizee>();
        c.blocke = g.GetComponent<blockdata>();
        c.spr = g.GetComponent<SpriteRenderer>();
        c.set = new Sprite("core");
        c.pressy = g.AddComponent<AudioSource>();
        c.pressy.clip = new AudioClip("blackhole");
        c.toab = 0.05f;
        return Engine.Prefab(g);
    }

    /// <summary>
    /// Enemy is the only Solid-based prefab with a Rigidbody. Its anchor is its own transform, and
    /// grav is a child at its local origin.
    /// </summary>
    public static GameObject Enemy()
    {
        GameObject g = Solid("enemy", null, 0.6f);
        blockdata b = g.GetComponent<blockdata>();
        b.health = 20;
        b.maxhealth = 20;
        b.type = 22;
        Enemies e = g.AddComponent<Enemies>();
        e.rb = Body(g, 1);
        e.anchor = g.transform;
        e.gravT = Obj("grav", g.transform).transform;
        e.useGrav = true;
        e.maxdel = 1.5f;
        e.force = 150;
        return Engine.Prefab(g);
    }

    public static GameObject Meteor()
    {
        GameObject g = Art("meteor", null);
        Body(g, 0);
        Ball(g, 0.3f, true);
        g.AddComponent<meteorite>();
        // The four satellite blocks sit 1.2 units out along each axis. Their 0.5 colliders stay
        // clear of the 0.3 centre trigger, since 1.2 - 0.5 = 0.7 > 0.3. As children of the meteor,
        // they move with its body.
        Vector3[] at = { new Vector3(1.2f, 0, 0), new Vector3(-1.2f, 0, 0), new Vector3(0, 1.2f, 0), new Vector3(0, -1.2f, 0) };
        foreach (Vector3 p in at)
        {
            Solid("meteorblock", g.transform, 0.5f).transform.localPosition = p;
        }
        return Engine.Prefab(g);
    }

    public static GameObject Holder()
    {
        GameObject g = Obj("layer", null);
        g.AddComponent<wavemovert>();
        return Engine.Prefab(g);
    }

    public static GameObject Sparkle()
    {
        return Engine.Prefab(Art("sparkle", null));
    }

    public static GameObject Particles(string name)
    {
        GameObject g = Obj(name, null);
        g.AddComponent<ParticleSystem>();
        return Engine.Prefab(g);
    }

    public static GameObject Popup(string name)
    {
        GameObject g = Obj(name, null);
        g.AddComponent<TextMeshPro>();
        Body(g, 2);
        return Engine.Prefab(g);
    }

    /// <summary>
    /// The explosion gets a shrapnel template built here, with a LineRenderer and shrappy, as ddd,
    /// and the particles prefab passed in as particals.
    /// </summary>
    public static GameObject Explosion(GameObject particles)
    {
        GameObject g = Art("explosion", null);
        explosion e = g.AddComponent<explosion>();
        e.lay = 1 << BlockLayer;
        e.sillybilly = Obj("sillybilly", g.transform).transform;
        GameObject beam = Obj("shrapnel", null);
        beam.AddComponent<LineRenderer>();
        beam.AddComponent<shrappy>();
        e.ddd = Engine.Prefab(beam);
        e.particals = particles;
        e.littyinthecitymyguy = new Material("shrapnel");
        e.ltiti = new Material("poisonbeam");
        return Engine.Prefab(g);
    }

    /// <summary>
    /// Grenade and Missile differ only in drag (0.5 against 1) and the script they carry. Both use
    /// a 0.3 trigger, so they overlap blocks rather than bounce off them.
    /// </summary>
    public static GameObject Grenade(GameObject splosion)
    {
        GameObject g = Art("grenade", null);
        Body(g, 0.5f);
        Ball(g, 0.3f, true);
        g.AddComponent<Grenade>().splosion = splosion;
        return Engine.Prefab(g);
    }

    public static GameObject Missile(GameObject splosion)
    {
        GameObject g = Art("missile", null);
        Body(g, 1);
        Ball(g, 0.3f, true);
        g.AddComponent<missles>().splosion = splosion;
        return Engine.Prefab(g);
    }

    /// <summary>
    /// A drone holds the grenade prefab, so Grenade has to be built first. Its drag of 3 is the
    /// highest among these bodies.
    /// </summary>
    public static GameObject Drone(GameObject grenade)
    {
        GameObject g = Art("drone", null);
        Body(g, 3);
        Drones d = g.AddComponent<Drones>();
        d.lay = 1 << BlockLayer;
        d.grenade = grenade;
        d.littyinthecitymyguy = new Material("dronebeam");
        return Engine.Prefab(g);
    }

    /// <summary>
    /// The beam child sits 20 units above the orbital. Of the three impact children only the first
    /// starts inactive, and each gets its own ParticleSystem.
    /// </summary>
    public static GameObject Orbital(GameObject splosion)
    {
        GameObject g = Obj("orbital", null);
        orbitallaser o = g.AddComponent<orbitallaser>();
        o.childre = Obj("beam", g.transform).transform;
        o.childre.localPosition = new Vector3(0, 20, 0);
        o.thri = o.childre.gameObject.AddComponent<LineRenderer>();
        o.laserl = Obj("impact", g.transform, false).transform;
        o.laserl2 = Obj("impact2", g.transform).transform;
        o.laserl3 = Obj("impact3", g.transform).transform;
        o.laserl.gameObject.AddComponent<ParticleSystem>();
        o.laserl2.gameObject.AddComponent<ParticleSystem>();
        o.laserl3.gameObject.AddComponent<ParticleSystem>();
        o.charge = Sound("charge", g.transform);
        o.BLOW = Sound("blow", g.transform);
        o.layer = 1 << BlockLayer;
        o.splosion = splosion;
        return Engine.Prefab(g);
    }

    public static GameObject MicroDrill(GameObject splosion)
    {
        GameObject g = Art("microdrill", null);
        SmallGuy s = g.AddComponent<SmallGuy>();
        s.rb = Body(g, 2);
        s.lay = 1 << BlockLayer;
        s.splosion = splosion;
        return Engine.Prefab(g);
    }

    /// <summary>
    /// The gas keeps its Rigidbody as rb, with drag 1, and receives the particles prefab passed in.
    /// </summary>
    public static GameObject Gas(GameObject particles)
    {
        GameObject g = Art("causticgas", null);
        causticgas c = g.AddComponent<causticgas>();
        c.rb = Body(g, 1);
        c.particals = particles;
        return Engine.Prefab(g);
    }

    public static GameObject EnergyBall()
    {
        GameObject g = Art("energyball", null);
        g.AddComponent<energyball>();
        return Engine.Prefab(g);
    }

    public static GameObject Pet()
    {
        GameObject g = Art("pet", null);
        petfly p = g.AddComponent<petfly>();
        p.fly = Body(g, 1);
        Ui.Fill(p);
        return Engine.Prefab(g);
    }

    /// <summary>
    /// A row is a text object with an icon child that holds an Image.
    /// </summary>
    public static GameObject Row()
    {
        GameObject g = Obj("row", null);
        g.AddComponent<TextMeshProUGUI>();
        Obj("icon", g.transform).AddComponent<Image>();
        return Engine.Prefab(g);
    }
}
