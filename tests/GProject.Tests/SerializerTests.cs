/*
 * Tests the client's protobuf serializer and its JSON model mapping. One test reads the
 * serializer's private table of registered types by reflection. It fills each type's writable
 * proto members with sample values, sends a two-row array through a round trip and compares every
 * filled member. The other test deserializes a JSON document and checks that snake_case keys land
 * on the model's properties.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ixvorio.GProject.Client.Messages;
using Ixvorio.GProject.Client.Models;
using Newtonsoft.Json;
using ProtoBuf;
using Xunit;

public class SerializerTests
{
    /// <summary>
    /// A single serializer instance serves every round trip in the class.
    /// </summary>
    static readonly GodzillaClientSerializer Model = new GodzillaClientSerializer();

    // A master table travels as an array, read back the way the game reads its tables.
    static object RoundTrip(object value, Type type)
    {
        using (var stream = new MemoryStream())
        {
            Model.Serialize(stream, value);
            // Rewinding is required: after Serialize the stream sits at its end, so reading from
            // there would find no data.
            stream.Position = 0;
            return Model.Deserialize(stream, null, type);
        }
    }

    [Fact]
    public void EveryKnownTypeRoundTrips()
    {
        // The table is a private static field, so reflection is the only way to reach it, and
        // GetValue(null) reads it without an instance.
        var knownTypes = (Dictionary<Type, int>)typeof(GodzillaClientSerializer)
            .GetField("knownTypes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        // Pinning the count to 132 makes this test fail whenever a type is registered or removed,
        // until the number is updated.
        Assert.Equal(132, knownTypes.Count);

        // Each type travels as a table of two rows: one with a value of its own in every member, one left unset
        // (a nullable stays null).
        foreach (Type type in knownTypes.Keys)
        {
            object value = Activator.CreateInstance(type), unset = Activator.CreateInstance(type);
            var members = new List<PropertyInfo>();
            foreach (PropertyInfo p in type.GetProperties())
            {
                // A nullable member gets a sample of its underlying type. Passing members.Count
                // gives each filled member a distinct value: the first int gets 7, and an int that
                // follows two filled members gets 9.
                object sample = Sample(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType, members.Count);
                // Only members with a sample, a setter and a ProtoMember attribute are filled and
                // later compared. Every other member keeps its default and is never checked.
                if (sample != null && p.CanWrite && p.GetCustomAttribute<ProtoMemberAttribute>() != null)
                {
                    p.SetValue(value, sample);
                    members.Add(p);
                }
            }
            Array rows = Array.CreateInstance(type, 2);
            rows.SetValue(value, 0);
            rows.SetValue(unset, 1);
            var back = (Array)RoundTrip(rows, rows.GetType());

            Assert.Equal(2, back.Length);
            foreach (PropertyInfo p in members)
            {
                // The static Equals compares boxed values and tolerates null. Row 1 is checked
                // against the defaults of a fresh instance.
                Assert.True(Equals(p.GetValue(value), p.GetValue(back.GetValue(0))), type.Name + "." + p.Name);
                Assert.True(Equals(p.GetValue(unset), p.GetValue(back.GetValue(1))), type.Name + "." + p.Name + " unset");
            }
        }
    }

    static object Sample(Type t, int i)
    {
        // Only these five kinds get a sample; any other type returns null, so its member is
        // skipped. Each value shifts with i, so two members of one kind never carry the same
        // sample.
        if (t == typeof(int)) return 7 + i;
        if (t == typeof(long)) return 9000000001L + i;
        if (t == typeof(string)) return "s" + i;
        if (t == typeof(bool)) return true;
        if (t == typeof(DateTime)) return new DateTime(2016, 4, 1, 9, 0, 0).AddMinutes(i);
        return null;
    }

    [Fact]
    public void UserKaijuListJsonMapsNamedKeys()
    {
        // UserKaijuSkillLevelList has no key in this document, which is why its list is expected
        // to stay null.
        const string json = "{\"UserKaijuList\":[{\"user_id\":10,\"kaiju_id\":20,\"kaiju_master_id\":1}]," +
                            "\"KaijuParam\":[{\"kaiju_master_id\":1,\"name\":\"Godzilla\",\"rank\":5}]}";
        var list = JsonConvert.DeserializeObject<UserKaijuList>(json);

        Assert.Equal(20, list.UserKaiju[0].KaijuId);
        Assert.Equal(1, list.UserKaiju[0].KaijuMasterId);
        Assert.Equal("Godzilla", list.KaijuMasterList[0].Name);
        Assert.Equal(5, list.KaijuMasterList[0].Rank);
        Assert.Null(list.UserKaijuSkillLevelList);
    }
}
