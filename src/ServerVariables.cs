/*
 * Serializable wrappers for a CLIENT_VERSION value under vars, beside the build's own version
 * constant.
 */
using System;


[Serializable]
public class ServerVariables_Container
{
    public ServerVariables vars;
}


[Serializable]
public class ServerVariables
{
    public int CLIENT_VERSION;
}




public class ClientVariables
{
    public static int CLIENT_VERSION = 3;
}
