/*
 * Two string-keyed tables, one holding Getter values and one holding Setter values.
 */
using System.Collections.Generic;

public class TypePropertiesInfo
{
    public Dictionary<string, Getter> Getters = new Dictionary<string, Getter>();
    public Dictionary<string, Setter> Setters = new Dictionary<string, Setter>();
}
