/*
 * Binds deserialized types to the running assembly by replacing the stored assembly name with this
 * assembly's full name before calling Type.GetType. Empty names, or a type not found there, give
 * null.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

public sealed class VersionDeserializationBinder : SerializationBinder
{ 
    public override Type BindToType(string assemblyName, string typeName)
    {
        if ( !string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
        { 
            Type typeToDeserialize = null;
            assemblyName = Assembly.GetExecutingAssembly().FullName; 
            // get the real type object of the class we want to deserialize 
            typeToDeserialize = Type.GetType(String.Format("{0}, {1}",typeName, assemblyName));  
            return typeToDeserialize; 
        }

        return null; 
   } 
}
