// Stand-in of the engine's player loop (Unity can't run here), not an engine API: the game host calls it to
// run frames, press keys, make objects touch and build the scenes that SceneManager.LoadScene names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(float due, Action act, object owner, string name)> later = new List<(float, Action, object, string)>();
        static Action<string> buildScene;
        internal static string sceneToLoad;

        public static string scene { get; private set; }

        public static void Reset(Action<string> build)
        {
            objects.Clear();
            later.Clear();
            // Unlike Unity, which keeps PlayerPrefs on disk between runs, saved values here last
            // only until the next Reset.
            PlayerPrefs.values.Clear();
            Input.pressed.Clear();
            Input.released.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            buildScene = build;
            scene = sceneToLoad = null;
        }

        // Start, once, before an object's first Update; then Update; then bodies move; then what is due runs.
        public static void Frame(float seconds)
        {
            if (sceneToLoad != null)
            {
                objects.Clear();
                later.Clear();
                scene = sceneToLoad;
                sceneToLoad = null;
                buildScene(scene);
            }
            (Input.down, Input.pressed) = (Input.pressed, new HashSet<KeyCode>());
            (Input.up, Input.released) = (Input.released, new HashSet<KeyCode>());
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = objects.Where(o => o.activeInHierarchy).ToList();
            foreach (var o in live.Where(o => !o.started))
            {
                o.started = true;
                o.SendMessage("Start");
            }
            foreach (var o in live.Where(o => o.activeInHierarchy))
                o.SendMessage("Update");
            // Bodies only move by their velocity times the scaled frame time, once per frame, in
            // this stub; Unity steps Rigidbody2D in fixed physics steps with gravity and
            // collisions, which are left out here.
            foreach (var o in objects.Where(o => o.activeInHierarchy))
                if (o.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                    o.transform.position += (Vector3)body.velocity * Time.deltaTime;
            foreach (var due in later.Where(l => l.due <= Time.time).ToList())
            {
                later.Remove(due);
                due.act();
            }
        }

        public static void Press(KeyCode key, bool down) => (down ? Input.pressed : Input.released).Add(key);

        // A contact with a trigger collider is a trigger for both objects, else a collision for both.
        public static void Touch(GameObject a, GameObject b)
        {
            Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
            if (colliderA?.isTrigger == true || colliderB?.isTrigger == true)
            {
                a.SendMessage("OnTriggerEnter2D", colliderB);
                b.SendMessage("OnTriggerEnter2D", colliderA);
            }
            else
            {
                a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
                b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
            }
        }

        internal static void Later(float seconds, Action act, object owner = null, string name = null) =>
            later.Add((Time.time + seconds, act, owner, name));

        internal static void Cancel(object owner, string name) => later.RemoveAll(l => l.owner == owner && l.name == name);

        internal static void Remove(GameObject obj)
        {
            objects.Remove(obj);
            foreach (var child in obj.transform.children)
                Remove(child.gameObject);
        }
    }
}
