// Stand-in for Google VR's GvrPermissionsRequester: no Android here. It answers from a map of
// granted permissions that a test may set; a permission not in the map is granted, as the device
// grants it.
using System;
using System.Collections.Generic;
using System.Linq;

public class GvrPermissionsRequester
{
    private static readonly GvrPermissionsRequester instance = new GvrPermissionsRequester();

    public readonly Dictionary<string, bool> Permissions = new Dictionary<string, bool>();

    public static GvrPermissionsRequester Instance { get { return instance; } }

    public class PermissionStatus
    {
        public PermissionStatus(string name, bool granted)
        {
            Name = name;
            Granted = granted;
        }

        public string Name { get; private set; }
        public bool Granted { get; private set; }
    }

    public bool IsPermissionGranted(string permission)
    {
        bool granted;
        return !Permissions.TryGetValue(permission, out granted) || granted;
    }

    public void RequestPermissions(string[] permissionArray, Action<PermissionStatus[]> callback)
    {
        callback(permissionArray.Select(p => new PermissionStatus(p, IsPermissionGranted(p))).ToArray());
    }
}
