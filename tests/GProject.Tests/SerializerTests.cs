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
    static readonly GodzillaClientSerializer Model = new GodzillaClientSerializer();

    // A master table travels as an array, read back the way the game reads its tables.
    static object RoundTrip(object value, Type type)
    {
        using (var stream = new MemoryStream())
        {
            Model.Serialize(stream, value);
            stream.Position = 0;
            return Model.Deserialize(stream, null, type);
        }
    }

    [Fact]
    public void KaijuMasterTableRoundTrips()
    {
        var rows = new[]
        {
            new KaijuMaster { KaijuMasterId = 1, Name = "Godzilla", Rank = 5, Hp = 1200, SkillListId = 30001 },
            new KaijuMaster { KaijuMasterId = 2, Name = "Mothra", ElementId = 3, Speed = 77, KaijuBookFlag = 1 },
        };
        var back = (KaijuMaster[])RoundTrip(rows, typeof(KaijuMaster[]));

        Assert.Equal(2, back.Length);
        Assert.Equal(JsonConvert.SerializeObject(rows), JsonConvert.SerializeObject(back));
    }

    [Fact]
    public void DateAndNullableRoundTrip()
    {
        // KaijuMaster has neither a date nor a nullable field; AchievementNewMaster has both.
        var rows = new[]
        {
            new AchievementNewMaster { AchievementMasterId = 1, AchievementOptionId = 42, StartTime = new DateTime(2016, 4, 1, 12, 30, 0) },
            new AchievementNewMaster { AchievementMasterId = 2, AchievementText = "x", EndTime = new DateTime(2017, 1, 1) },
        };
        var back = (AchievementNewMaster[])RoundTrip(rows, typeof(AchievementNewMaster[]));

        Assert.Equal(42L, back[0].AchievementOptionId);
        Assert.Null(back[1].AchievementOptionId);
        Assert.Equal(rows[0].StartTime, back[0].StartTime);
        Assert.Equal(rows[1].EndTime, back[1].EndTime);
        Assert.Equal("x", back[1].AchievementText);
    }

    [Fact]
    public void EveryKnownTypeRoundTrips()
    {
        var knownTypes = (Dictionary<Type, int>)typeof(GodzillaClientSerializer)
            .GetField("knownTypes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Equal(132, knownTypes.Count);

        foreach (Type type in knownTypes.Keys)
        {
            object value = Activator.CreateInstance(type);
            var members = new List<PropertyInfo>();
            foreach (PropertyInfo p in type.GetProperties())
            {
                object sample = Sample(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType);
                if (sample != null && p.CanWrite && p.GetCustomAttribute<ProtoMemberAttribute>() != null)
                {
                    p.SetValue(value, sample);
                    members.Add(p);
                }
            }
            object back = RoundTrip(value, type);

            Assert.IsType(type, back);
            foreach (PropertyInfo p in members)
                Assert.True(Equals(p.GetValue(value), p.GetValue(back)), type.Name + "." + p.Name);
        }
    }

    static object Sample(Type t)
    {
        if (t == typeof(int)) return 7;
        if (t == typeof(long)) return 9000000001L;
        if (t == typeof(string)) return "s";
        if (t == typeof(bool)) return true;
        if (t == typeof(DateTime)) return new DateTime(2016, 4, 1, 9, 0, 0);
        return null;
    }

    [Fact]
    public void UserKaijuListJsonMapsNamedKeys()
    {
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
