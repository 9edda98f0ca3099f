// Stand-in for PUN's PhotonView: a view id registered in this process, its owner, and RPCs called at once on this player's own components.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class PhotonView : Photon.MonoBehaviour
{
    public int ownerId;

    [SerializeField] private int viewIdField;
    [SerializeField] private object[] instantiationDataField;

    private bool didAwake;

    private static readonly Dictionary<Type, MethodInfo[]> rpcMethodsByType = new Dictionary<Type, MethodInfo[]>();

    public int viewID
    {
        get { return viewIdField; }
        set
        {
            if (didAwake)
            {
                PhotonNetwork.UnregisterView(this);
            }
            viewIdField = value;
            ownerId = value / PhotonNetwork.MAX_VIEW_IDS;
            if (didAwake)
            {
                PhotonNetwork.RegisterView(this);
            }
        }
    }

    public object[] instantiationData
    {
        get { return instantiationDataField; }
        set { instantiationDataField = value; }
    }

    /// <summary>
    /// As PUN: owned by this player, or by nobody present while this player is the master client.
    /// </summary>
    public bool isMine
    {
        get
        {
            return ownerId == PhotonNetwork.player.ID || (owner == null && PhotonNetwork.isMasterClient);
        }
    }

    public PhotonPlayer owner
    {
        get { return PhotonNetwork.FindPlayer(ownerId); }
    }

    public static PhotonView Find(int viewID)
    {
        return PhotonNetwork.FindView(viewID);
    }

    private void Awake()
    {
        didAwake = true;
        PhotonNetwork.RegisterView(this);
    }

    private void OnDestroy()
    {
        PhotonNetwork.UnregisterView(this);
    }

    public void TransferOwnership(PhotonPlayer newOwner)
    {
        if (newOwner == null)
        {
            return;
        }
        PhotonPlayer oldOwner = owner;
        ownerId = newOwner.ID;
        PhotonNetwork.Enqueue(delegate
        {
            PhotonNetwork.SendMonoMessage("OnOwnershipTransfered", new object[] { this, newOwner, oldOwner });
        });
    }

    /// <summary>
    /// Calls the [PunRPC] methods of that name on this GameObject's components at once when the
    /// targets include this player; Others and OthersBuffered reach nobody here.
    /// </summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (!PhotonNetwork.connected)
        {
            return;
        }
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered)
        {
            return;
        }
        if (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient)
        {
            return;
        }
        // All, AllBuffered, AllViaServer, AllBufferedViaServer and MasterClient (when this player
        // is master) all run the call at once here. In PUN, the ViaServer targets run locally only
        // once the server sends the call back, and the buffered targets are also kept on the
        // server for players who join later, which this stub does not do.
        ExecuteRpc(methodName, parameters);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (!PhotonNetwork.connected || targetPlayer == null || targetPlayer.ID != PhotonNetwork.player.ID)
        {
            return;
        }
        ExecuteRpc(methodName, parameters);
    }

    private void ExecuteRpc(string methodName, object[] parameters)
    {
        object[] args = parameters ?? new object[0];
        PhotonMessageInfo info = new PhotonMessageInfo(PhotonNetwork.player, PhotonNetwork.time, this);
        UnityEngine.MonoBehaviour[] behaviours = GetComponents<UnityEngine.MonoBehaviour>();
        for (int b = 0; b < behaviours.Length; b++)
        {
            UnityEngine.MonoBehaviour behaviour = behaviours[b];
            if (behaviour == null)
            {
                continue;
            }
            // A method name that no component's [PunRPC] method fits, by name and arguments, is
            // passed over silently here, whereas PUN logs an error naming the view and the method.
            MethodInfo[] methods = RpcMethods(behaviour.GetType());
            for (int m = 0; m < methods.Length; m++)
            {
                if (methods[m].Name != methodName)
                {
                    continue;
                }
                object[] callArgs = MatchArguments(methods[m].GetParameters(), args, info);
                if (callArgs == null)
                {
                    continue;
                }
                try
                {
                    methods[m].Invoke(behaviour, callArgs);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    private static MethodInfo[] RpcMethods(Type type)
    {
        MethodInfo[] methods;
        if (!rpcMethodsByType.TryGetValue(type, out methods))
        {
            List<MethodInfo> found = new List<MethodInfo>();
            foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (method.IsDefined(typeof(PunRPC), true))
                {
                    found.Add(method);
                }
            }
            methods = found.ToArray();
            rpcMethodsByType[type] = methods;
        }
        return methods;
    }

    /// <summary>
    /// The arguments to call the method with, with the PhotonMessageInfo appended when the method
    /// takes one last; null when the method's parameters don't fit the arguments.
    /// </summary>
    private static object[] MatchArguments(ParameterInfo[] methodParameters, object[] args, PhotonMessageInfo info)
    {
        bool takesInfo = methodParameters.Length == args.Length + 1 && methodParameters[args.Length].ParameterType == typeof(PhotonMessageInfo);
        if (methodParameters.Length != args.Length && !takesInfo)
        {
            return null;
        }
        object[] callArgs = new object[methodParameters.Length];
        for (int i = 0; i < args.Length; i++)
        {
            Type type = methodParameters[i].ParameterType;
            object arg = args[i];
            if (arg == null)
            {
                if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                {
                    return null;
                }
            }
            else if (!type.IsInstanceOfType(arg))
            {
                if (type.IsEnum && Enum.GetUnderlyingType(type) == arg.GetType())
                {
                    arg = Enum.ToObject(type, arg);
                }
                else
                {
                    return null;
                }
            }
            callArgs[i] = arg;
        }
        if (takesInfo)
        {
            callArgs[args.Length] = info;
        }
        return callArgs;
    }
}

public static class PhotonExtensions
{
    public static PhotonView GetPhotonView(this GameObject go)
    {
        return go.GetComponent<PhotonView>();
    }
}
