// Stand-in for the Unity engine's script loop: MonoBehaviour (Invoke, InvokeRepeating, CancelInvoke,
// coroutines), Time, WaitForSeconds, and messages found by name at any access level. Time.RunFrame
// is the engine's part: it runs one frame of a given length.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static int frameCount;

        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;

        // One frame: Start where due, FixedUpdate (not while time stands still), Update, then the
        // due Invoke calls, finished scene loads and coroutines, all in scaled time.
        public static void RunFrame(float seconds)
        {
            frameCount++;
            deltaTime = seconds * timeScale;
            now += deltaTime;
            foreach (var behaviour in MonoBehaviour.Running().Where(b => !b.started))
            {
                behaviour.started = true;
                Messages.Call(behaviour, "Start");
            }
            if (timeScale > 0)
                MonoBehaviour.RunAll("FixedUpdate");
            MonoBehaviour.RunAll("Update");
            MonoBehaviour.RunInvokes();
            AsyncOperation.Finish();
            MonoBehaviour.RunCoroutines();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    internal static class Messages
    {
        // A call the engine makes without a value: Awake, Start, Update, an Invoke.
        internal static object Call(object target, string methodName) => Send(target, methodName, null, 0);

        // The method of that name taking no value or one; a GameObject given for a Collision
        // parameter arrives as a collision with it.
        internal static object Send(object target, string methodName, object value, int maxParameters = 1)
        {
            var method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= maxParameters);
            if (method == null)
                return null;
            var parameters = method.GetParameters();
            if (parameters.Length == 1 && parameters[0].ParameterType == typeof(Collision) && value is GameObject other)
                value = new Collision(other);
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, parameters.Length == 0 ? null : new[] { value }, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        sealed class Pending
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
            public float repeatRate;
        }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
            public AsyncOperation operation;
        }

        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Routine> routines = new List<Routine>();

        internal bool awoken, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Messages.Call(this, "Awake");
            }
            if (enabled)
                Messages.Call(this, "OnEnable");
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        // The scene's scripts as they stand, each handed out only if it still runs when its turn
        // comes, since an earlier one may have switched it off.
        internal static IEnumerable<MonoBehaviour> Running()
        {
            foreach (var behaviour in GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    yield return behaviour;
        }

        internal static void RunAll(string message)
        {
            foreach (var behaviour in Running())
                Messages.Call(behaviour, message);
        }

        // A negative rate calls it once.
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            invokes.Add(new Pending { owner = this, methodName = methodName, due = Time.now + time, repeatRate = repeatRate });

        public void CancelInvoke(string methodName) => invokes.RemoveAll(p => p.owner == this && p.methodName == methodName);

        internal static void RunInvokes()
        {
            for (var next = NextDue(); next != null; next = NextDue())
            {
                if (next.repeatRate < 0 || !next.owner)
                    invokes.Remove(next);
                else
                    next.due += next.repeatRate;
                if (next.owner)
                    Messages.Call(next.owner, next.methodName);
            }
        }

        static Pending NextDue() => invokes.Where(p => p.due <= Time.now).OrderBy(p => p.due).FirstOrDefault();

        // Runs the routine up to its first yield, as the engine does.
        public void StartCoroutine(IEnumerator routine) => Resume(new Routine { owner = this, body = routine });

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Messages.Call(this, methodName));

        static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext())
                return;
            routine.frame = Time.frameCount;
            routine.until = Time.now + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
            routine.operation = routine.body.Current as AsyncOperation;
            routines.Add(routine);
        }

        internal static void RunCoroutines()
        {
            foreach (var routine in routines.ToList())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (routine.frame < Time.frameCount && Time.now >= routine.until && (routine.operation?.isDone ?? true))
                    Resume(routine);
            }
        }
    }
}
