/*
 * Converts a set of master-data model objects to and from the protobuf wire format through
 * protobuf-net's ProtoReader and ProtoWriter. There is one static Write or Read overload per model
 * type, chosen by the parameter type. Each Write first rejects derived types, then emits fields in
 * ascending field-number order, leaving out a plain field whose value is 0 or null, while nullable
 * fields are written whenever they hold a value. Each Read loops over field headers until the
 * reader reports the end, creates the target only when first needed, sets the property matching
 * each known field number and skips the rest. The field numbers and wire types in a Write must
 * match the cases in the matching Read, or round trips lose or misread data.
 */
using Ixvorio.GProject.Client;
using Ixvorio.GProject.Client.Models;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ProtoBuf;
using ProtoBuf.Meta;
using ProtoBuf.Serializers;


public sealed partial class GodzillaClientSerializer : TypeModel
{
	/// <summary>
	/// Fills the given BannerMaster, or a new one when value is null. When value is given, only the
	/// fields present in the stream overwrite its properties, so reading into an existing object
	/// merges rather than replaces. Field numbers 1 to 7 map to BannerMasterId, BannerType,
	/// ImgPath, Scene, StartTime, EndTime and DisplayType; any other number is skipped. For
	/// example, a message holding field 1 = 12 and field 7 = 2 yields BannerMasterId 12 and
	/// DisplayType 2, and the other properties keep their starting values.
	/// </summary>
	private static global::Ixvorio.GProject.Client.Models.BannerMaster Read(global::Ixvorio.GProject.Client.Models.BannerMaster value, ProtoReader source)
	{
		int num;
		// ReadFieldHeader returns the next field number, or 0 at the end of the message, which
		// ends the loop. The nested comparisons below act as a dispatch on that number.
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									if (num != 7)
									{
										// An unknown field number still gets an instance created
										// before it is skipped, so a message holding only unknown
										// fields returns an empty BannerMaster rather than null.
										if (value == null)
										{
											value = new global::Ixvorio.GProject.Client.Models.BannerMaster();
											// NoteObject registers the new instance with the
											// reader as soon as it exists, before any field is
											// stored in it. The same create-then-note pair is
											// repeated in every branch, so whichever field arrives
											// first creates the object.
											ProtoReader.NoteObject(value, source);
										}
										// SkipField advances past the payload that was not read.
										// Without it, the next header read would start inside this
										// field's data.
										source.SkipField();
									}
									else
									{
										if (value == null)
										{
											value = new global::Ixvorio.GProject.Client.Models.BannerMaster();
											ProtoReader.NoteObject(value, source);
										}
										int displayType = source.ReadInt32();
										value.DisplayType = displayType;
									}
								}
								else
								{
									if (value == null)
									{
										value = new global::Ixvorio.GProject.Client.Models.BannerMaster();
										ProtoReader.NoteObject(value, source);
									}
									// StartTime and EndTime are read with protobuf-net's
									// BclHelpers DateTime encoding rather than as a plain integer,
									// so whatever writes these fields must use the matching
									// BclHelpers format.
									DateTime endTime = BclHelpers.ReadDateTime(source);
									value.EndTime = endTime;
								}
							}
							else
							{
								if (value == null)
								{
									value = new global::Ixvorio.GProject.Client.Models.BannerMaster();
									ProtoReader.NoteObject(value, source);
								}
								DateTime startTime = BclHelpers.ReadDateTime(source);
								value.StartTime = startTime;
							}
						}
						else
						{
							if (value == null)
							{
								value = new global::Ixvorio.GProject.Client.Models.BannerMaster();
								ProtoReader.NoteObject(value, source);
							}
							// A null string from the reader leaves the existing Scene untouched
							// instead of clearing it. The same guard protects ImgPath.
							string scene = source.ReadString();
							if (scene != null)
							{
								value.Scene = scene;
							}
						}
					}
					else
					{
						if (value == null)
						{
							value = new global::Ixvorio.GProject.Client.Models.BannerMaster();
							ProtoReader.NoteObject(value, source);
						}
						string imgPath = source.ReadString();
						if (imgPath != null)
						{
							value.ImgPath = imgPath;
						}
					}
				}
				else
				{
					if (value == null)
					{
						value = new global::Ixvorio.GProject.Client.Models.BannerMaster();
						ProtoReader.NoteObject(value, source);
					}
					int bannerType = source.ReadInt32();
					value.BannerType = bannerType;
				}
			}
			else
			{
				if (value == null)
				{
					value = new global::Ixvorio.GProject.Client.Models.BannerMaster();
					ProtoReader.NoteObject(value, source);
				}
				int bannerMasterId = source.ReadInt32();
				value.BannerMasterId = bannerMasterId;
			}
		}
		// An empty message, for which the loop never runs, still returns a fresh noted instance,
		// so this method does not return null even when value was null.
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.BannerMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Writes a BlockMaster as field 1 (BlockMasterId), field 2 (Name) and field 3 (WorldMasterId),
	/// which the BlockMaster Read below decodes.
	/// </summary>
	private static void Write(global::Ixvorio.GProject.Client.Models.BlockMaster value, ProtoWriter dest)
	{
		// Only the exact BlockMaster type is accepted. A derived instance could carry members this
		// layout cannot describe, so ThrowUnexpectedSubtype throws rather than writing a partial
		// message.
		Type subType = value.GetType();
		if (subType != typeof(BlockMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(BlockMaster), subType);
		}
		long blockMasterId = value.BlockMasterId;
		// Zero is left off the wire, and reading such a message back leaves BlockMasterId as the
		// fresh instance had it. Example: BlockMasterId 0, Name "a" and WorldMasterId 7 write only
		// fields 2 and 3.
		if (blockMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(blockMasterId, dest);
		}
		string name = value.Name;
		// A null Name is omitted. An empty string is not null, so it is written as a zero-length
		// field and reads back as an empty string.
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(name, dest);
		}
		long worldMasterId = value.WorldMasterId;
		if (worldMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt64(worldMasterId, dest);
		}
	}

	/// <summary>
	/// Mirrors the BlockMaster Write: fields 1 and 3 are read as 64-bit integers and field 2 as a
	/// string. Changing a wire type on one side without the other breaks decoding.
	/// </summary>
	private static global::Ixvorio.GProject.Client.Models.BlockMaster Read(global::Ixvorio.GProject.Client.Models.BlockMaster value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (value == null)
						{
							value = new global::Ixvorio.GProject.Client.Models.BlockMaster();
							ProtoReader.NoteObject(value, source);
						}
						// Fields written under numbers this method does not know end up here and
						// are discarded without error.
						source.SkipField();
					}
					else
					{
						if (value == null)
						{
							value = new global::Ixvorio.GProject.Client.Models.BlockMaster();
							ProtoReader.NoteObject(value, source);
						}
						long worldMasterId = source.ReadInt64();
						value.WorldMasterId = worldMasterId;
					}
				}
				else
				{
					if (value == null)
					{
						value = new global::Ixvorio.GProject.Client.Models.BlockMaster();
						ProtoReader.NoteObject(value, source);
					}
					string name = source.ReadString();
					if (name != null)
					{
						value.Name = name;
					}
				}
			}
			else
			{
				if (value == null)
				{
					value = new global::Ixvorio.GProject.Client.Models.BlockMaster();
					ProtoReader.NoteObject(value, source);
				}
				long blockMasterId = source.ReadInt64();
				value.BlockMasterId = blockMasterId;
			}
		}
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.BlockMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Writes a CharacterMaster as fields 1 to 12 in order. Ids use 64-bit varints, MoveType uses a
	/// 32-bit varint, and the names and image names are strings.
	/// </summary>
	private static void Write(global::Ixvorio.GProject.Client.Models.CharacterMaster value, ProtoWriter dest)
	{
		Type subType = value.GetType();
		if (subType != typeof(CharacterMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(CharacterMaster), subType);
		}
		long characterMasterId = value.CharacterMasterId;
		if (characterMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(characterMasterId, dest);
		}
		long variationId = value.VariationId;
		if (variationId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(variationId, dest);
		}
		string characterName = value.CharacterName;
		if (characterName != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(characterName, dest);
		}
		string description = value.Description;
		if (description != null)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
			ProtoWriter.WriteString(description, dest);
		}
		// MoveType is the only 32-bit number here. A negative value is still written, and as a
		// plain varint it takes ten bytes.
		int moveType = value.MoveType;
		if (moveType != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(moveType, dest);
		}
		// AttackEffectMasterId0 is a plain long and is skipped at 0, whereas the next two ids are
		// nullable and follow a different rule.
		long attackEffectMasterId = value.AttackEffectMasterId0;
		if (attackEffectMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt64(attackEffectMasterId, dest);
		}
		// For the nullable ids only null is omitted, so 0 is still written. For example,
		// AttackEffectMasterId1 = 0 emits field 7 with 0, and the reader then sets it to 0 instead
		// of leaving it null. This keeps "no value" and zero distinct across a round trip.
		long? attackEffectMasterId2 = value.AttackEffectMasterId1;
		if (attackEffectMasterId2 != null)
		{
			// After the null check, GetValueOrDefault just yields the stored value; its default
			// never applies here.
			long valueOrDefault = attackEffectMasterId2.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt64(valueOrDefault, dest);
		}
		// The same local is reused for AttackEffectMasterId2, which is written as field 8 under
		// the same null-only rule.
		attackEffectMasterId2 = value.AttackEffectMasterId2;
		if (attackEffectMasterId2 != null)
		{
			long valueOrDefault = attackEffectMasterId2.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt64(valueOrDefault, dest);
		}
		long knockoutEffectMasterId = value.KnockoutEffectMasterId;
		if (knockoutEffectMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt64(knockoutEffectMasterId, dest);
		}
		string imageName = value.ImageName;
		if (imageName != null)
		{
			ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
			ProtoWriter.WriteString(imageName, dest);
		}
		string cutinImage = value.CutinImage;
		if (cutinImage != null)
		{
			ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
			ProtoWriter.WriteString(cutinImage, dest);
		}
		string naviFilename = value.NaviFilename;
		if (naviFilename != null)
		{
			ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
			ProtoWriter.WriteString(naviFilename, dest);
		}
	}

	/// <summary>
	/// Decodes CharacterMaster fields 1 to 12 into the same properties the Write uses. Fields 7 and
	/// 8 are wrapped in long?, so a present field, even one holding 0, gives the nullable property
	/// a value. An absent field leaves the property as the instance had it.
	/// </summary>
	private static global::Ixvorio.GProject.Client.Models.CharacterMaster Read(global::Ixvorio.GProject.Client.Models.CharacterMaster value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									if (num != 7)
									{
										if (num != 8)
										{
											if (num != 9)
											{
												if (num != 10)
												{
													if (num != 11)
													{
														if (num != 12)
														{
															if (value == null)
															{
																value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
																ProtoReader.NoteObject(value, source);
															}
															source.SkipField();
														}
														else
														{
															if (value == null)
															{
																value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
																ProtoReader.NoteObject(value, source);
															}
															string naviFilename = source.ReadString();
															if (naviFilename != null)
															{
																value.NaviFilename = naviFilename;
															}
														}
													}
													else
													{
														if (value == null)
														{
															value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
															ProtoReader.NoteObject(value, source);
														}
														string cutinImage = source.ReadString();
														if (cutinImage != null)
														{
															value.CutinImage = cutinImage;
														}
													}
												}
												else
												{
													if (value == null)
													{
														value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
														ProtoReader.NoteObject(value, source);
													}
													string imageName = source.ReadString();
													if (imageName != null)
													{
														value.ImageName = imageName;
													}
												}
											}
											else
											{
												if (value == null)
												{
													value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
													ProtoReader.NoteObject(value, source);
												}
												long knockoutEffectMasterId = source.ReadInt64();
												value.KnockoutEffectMasterId = knockoutEffectMasterId;
											}
										}
										else
										{
											if (value == null)
											{
												value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
												ProtoReader.NoteObject(value, source);
											}
											long attackEffectMasterId = source.ReadInt64();
											// Field 8 is stored in AttackEffectMasterId2 whatever
											// the local is called. Field 7 feeds
											// AttackEffectMasterId1 and field 6 feeds
											// AttackEffectMasterId0, matching the numbering in
											// Write.
											value.AttackEffectMasterId2 = new long?(attackEffectMasterId);
										}
									}
									else
									{
										if (value == null)
										{
											value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
											ProtoReader.NoteObject(value, source);
										}
										long attackEffectMasterId2 = source.ReadInt64();
										value.AttackEffectMasterId1 = new long?(attackEffectMasterId2);
									}
								}
								else
								{
									if (value == null)
									{
										value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
										ProtoReader.NoteObject(value, source);
									}
									long attackEffectMasterId3 = source.ReadInt64();
									value.AttackEffectMasterId0 = attackEffectMasterId3;
								}
							}
							else
							{
								if (value == null)
								{
									value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
									ProtoReader.NoteObject(value, source);
								}
								int moveType = source.ReadInt32();
								value.MoveType = moveType;
							}
						}
						else
						{
							if (value == null)
							{
								value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
								ProtoReader.NoteObject(value, source);
							}
							string description = source.ReadString();
							if (description != null)
							{
								value.Description = description;
							}
						}
					}
					else
					{
						if (value == null)
						{
							value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
							ProtoReader.NoteObject(value, source);
						}
						string characterName = source.ReadString();
						if (characterName != null)
						{
							value.CharacterName = characterName;
						}
					}
				}
				else
				{
					if (value == null)
					{
						value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
						ProtoReader.NoteObject(value, source);
					}
					long variationId = source.ReadInt64();
					value.VariationId = variationId;
				}
			}
			else
			{
				if (value == null)
				{
					value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
					ProtoReader.NoteObject(value, source);
				}
				long characterMasterId = source.ReadInt64();
				value.CharacterMasterId = characterMasterId;
			}
		}
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.CharacterMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Writes CostRankRateMaster's Rank, TrainingCostBase and EvolutionCostBase as 32-bit varint
	/// fields 1 to 3. Example: Rank 3, TrainingCostBase 0 and EvolutionCostBase 5 produce only
	/// fields 1 and 3, and the reader then leaves TrainingCostBase as the new instance had it.
	/// </summary>
	private static void Write(global::Ixvorio.GProject.Client.Models.CostRankRateMaster value, ProtoWriter dest)
	{
		Type subType = value.GetType();
		if (subType != typeof(CostRankRateMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(CostRankRateMaster), subType);
		}
		int rank = value.Rank;
		if (rank != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(rank, dest);
		}
		int trainingCostBase = value.TrainingCostBase;
		if (trainingCostBase != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(trainingCostBase, dest);
		}
		int evolutionCostBase = value.EvolutionCostBase;
		if (evolutionCostBase != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(evolutionCostBase, dest);
		}
	}

	/// <summary>
	/// Reads fields 1 to 3 as 32-bit integers into Rank, TrainingCostBase and EvolutionCostBase. If
	/// a field number appears twice, the loop simply assigns again, so the last occurrence wins.
	/// </summary>
	private static global::Ixvorio.GProject.Client.Models.CostRankRateMaster Read(global::Ixvorio.GProject.Client.Models.CostRankRateMaster value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (value == null)
						{
							value = new global::Ixvorio.GProject.Client.Models.CostRankRateMaster();
							ProtoReader.NoteObject(value, source);
						}
						source.SkipField();
					}
					else
					{
						if (value == null)
						{
							value = new global::Ixvorio.GProject.Client.Models.CostRankRateMaster();
							ProtoReader.NoteObject(value, source);
						}
						int evolutionCostBase = source.ReadInt32();
						value.EvolutionCostBase = evolutionCostBase;
					}
				}
				else
				{
					if (value == null)
					{
						value = new global::Ixvorio.GProject.Client.Models.CostRankRateMaster();
						ProtoReader.NoteObject(value, source);
					}
					int trainingCostBase = source.ReadInt32();
					value.TrainingCostBase = trainingCostBase;
				}
			}
			else
			{
				if (value == null)
				{
					value = new global::Ixvorio.GProject.Client.Models.CostRankRateMaster();
					ProtoReader.NoteObject(value, source);
				}
				int rank = source.ReadInt32();
				value.Rank = rank;
			}
		}
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.CostRankRateMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Writes a DestroyModeDropMaster. Fields 1, 2 and 4 are 64-bit, while DestroyModeRankMasterId
	/// (field 3) and Weight (field 5) are 32-bit, and the Read below must use the same widths.
	/// </summary>
	private static void Write(global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster value, ProtoWriter dest)
	{
		Type subType = value.GetType();
		if (subType != typeof(DestroyModeDropMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(DestroyModeDropMaster), subType);
		}
		long destroyModeDropMasterId = value.DestroyModeDropMasterId;
		if (destroyModeDropMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(destroyModeDropMasterId, dest);
		}
		long dropGroupId = value.DropGroupId;
		if (dropGroupId != 0L)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt64(dropGroupId, dest);
		}
		int destroyModeRankMasterId = value.DestroyModeRankMasterId;
		if (destroyModeRankMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(destroyModeRankMasterId, dest);
		}
		long rewardGroupMasterId = value.RewardGroupMasterId;
		if (rewardGroupMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt64(rewardGroupMasterId, dest);
		}
		// A Weight of 0 is omitted like the ids, so a row with weight 0 reads back with Weight as
		// the new instance had it.
		int weight = value.Weight;
		if (weight != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(weight, dest);
		}
	}

	/// <summary>
	/// Decodes DestroyModeDropMaster with ReadInt64 for fields 1, 2 and 4 and ReadInt32 for fields
	/// 3 and 5, so the widths match the Write above.
	/// </summary>
	private static global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster Read(global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (value == null)
								{
									value = new global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster();
									ProtoReader.NoteObject(value, source);
								}
								source.SkipField();
							}
							else
							{
								if (value == null)
								{
									value = new global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster();
									ProtoReader.NoteObject(value, source);
								}
								int weight = source.ReadInt32();
								value.Weight = weight;
							}
						}
						else
						{
							if (value == null)
							{
								value = new global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster();
								ProtoReader.NoteObject(value, source);
							}
							long rewardGroupMasterId = source.ReadInt64();
							value.RewardGroupMasterId = rewardGroupMasterId;
						}
					}
					else
					{
						if (value == null)
						{
							value = new global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster();
							ProtoReader.NoteObject(value, source);
						}
						int destroyModeRankMasterId = source.ReadInt32();
						value.DestroyModeRankMasterId = destroyModeRankMasterId;
					}
				}
				else
				{
					if (value == null)
					{
						value = new global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster();
						ProtoReader.NoteObject(value, source);
					}
					long dropGroupId = source.ReadInt64();
					value.DropGroupId = dropGroupId;
				}
			}
			else
			{
				if (value == null)
				{
					value = new global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster();
					ProtoReader.NoteObject(value, source);
				}
				long destroyModeDropMasterId = source.ReadInt64();
				value.DestroyModeDropMasterId = destroyModeDropMasterId;
			}
		}
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.DestroyModeDropMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Writes DestroyModeRankMaster fields 1 to 6. All of them are 32-bit varints except RankName,
	/// field 3, which is the only string.
	/// </summary>
	private static void Write(global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster value, ProtoWriter dest)
	{
		Type subType = value.GetType();
		if (subType != typeof(DestroyModeRankMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(DestroyModeRankMaster), subType);
		}
		int destroyModeRankMasterId = value.DestroyModeRankMasterId;
		if (destroyModeRankMasterId != 0)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt32(destroyModeRankMasterId, dest);
		}
		int destroyModeRankGroupId = value.DestroyModeRankGroupId;
		if (destroyModeRankGroupId != 0)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
			ProtoWriter.WriteInt32(destroyModeRankGroupId, dest);
		}
		string rankName = value.RankName;
		if (rankName != null)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
			ProtoWriter.WriteString(rankName, dest);
		}
		int moneyPoint = value.MoneyPoint;
		if (moneyPoint != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(moneyPoint, dest);
		}
		int timeRate = value.TimeRate;
		if (timeRate != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(timeRate, dest);
		}
		int hpRate = value.HpRate;
		if (hpRate != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(hpRate, dest);
		}
	}

	/// <summary>
	/// Follows the same dispatch pattern for DestroyModeRankMaster. Each header is matched on its
	/// own, so the order of fields in the stream does not matter: fields 6 then 1 decode the same
	/// as 1 then 6.
	/// </summary>
	private static global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster Read(global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster value, ProtoReader source)
	{
		int num;
		while ((num = source.ReadFieldHeader()) > 0)
		{
			if (num != 1)
			{
				if (num != 2)
				{
					if (num != 3)
					{
						if (num != 4)
						{
							if (num != 5)
							{
								if (num != 6)
								{
									if (value == null)
									{
										value = new global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster();
										ProtoReader.NoteObject(value, source);
									}
									source.SkipField();
								}
								else
								{
									if (value == null)
									{
										value = new global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster();
										ProtoReader.NoteObject(value, source);
									}
									int hpRate = source.ReadInt32();
									value.HpRate = hpRate;
								}
							}
							else
							{
								if (value == null)
								{
									value = new global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster();
									ProtoReader.NoteObject(value, source);
								}
								int timeRate = source.ReadInt32();
								value.TimeRate = timeRate;
							}
						}
						else
						{
							if (value == null)
							{
								value = new global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster();
								ProtoReader.NoteObject(value, source);
							}
							int moneyPoint = source.ReadInt32();
							value.MoneyPoint = moneyPoint;
						}
					}
					else
					{
						if (value == null)
						{
							value = new global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster();
							ProtoReader.NoteObject(value, source);
						}
						string rankName = source.ReadString();
						if (rankName != null)
						{
							value.RankName = rankName;
						}
					}
				}
				else
				{
					if (value == null)
					{
						value = new global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster();
						ProtoReader.NoteObject(value, source);
					}
					int destroyModeRankGroupId = source.ReadInt32();
					value.DestroyModeRankGroupId = destroyModeRankGroupId;
				}
			}
			else
			{
				if (value == null)
				{
					value = new global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster();
					ProtoReader.NoteObject(value, source);
				}
				int destroyModeRankMasterId = source.ReadInt32();
				value.DestroyModeRankMasterId = destroyModeRankMasterId;
			}
		}
		if (value == null)
		{
			value = new global::Ixvorio.GProject.Client.Models.DestroyModeRankMaster();
			ProtoReader.NoteObject(value, source);
		}
		return value;
	}

	/// <summary>
	/// Writes DestroyObjectMaster fields 1 to 9. DestroyObjectMasterId (1) and DropGroupId (8) are
	/// 64-bit varints, ImageName (2) is a string, and the rest are 32-bit varints.
	/// </summary>
	private static void Write(global::Ixvorio.GProject.Client.Models.DestroyObjectMaster value, ProtoWriter dest)
	{
		Type subType = value.GetType();
		if (subType != typeof(DestroyObjectMaster))
		{
			TypeModel.ThrowUnexpectedSubtype(typeof(DestroyObjectMaster), subType);
		}
		long destroyObjectMasterId = value.DestroyObjectMasterId;
		if (destroyObjectMasterId != 0L)
		{
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
			ProtoWriter.WriteInt64(destroyObjectMasterId, dest);
		}
		string imageName = value.ImageName;
		if (imageName != null)
		{
			ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
			ProtoWriter.WriteString(imageName, dest);
		}
		int hp = value.Hp;
		if (hp != 0)
		{
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
			ProtoWriter.WriteInt32(hp, dest);
		}
		int defense = value.Defense;
		if (defense != 0)
		{
			ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
			ProtoWriter.WriteInt32(defense, dest);
		}
		// TimeWeight1 to TimeWeight3 occupy consecutive fields 5, 6 and 7. Each is dropped on its
		// own when 0, so the values 0, 4 and 0 write only field 6.
		int timeWeight = value.TimeWeight1;
		if (timeWeight != 0)
		{
			ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
			ProtoWriter.WriteInt32(timeWeight, dest);
		}
		int timeWeight2 = value.TimeWeight2;
		if (timeWeight2 != 0)
		{
			ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
			ProtoWriter.WriteInt32(timeWeight2, dest);
		}
		int timeWeight3 = value.TimeWeight3;
		if (timeWeight3 != 0)
		{
			ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
			ProtoWriter.WriteInt32(timeWeight3, dest);
		}
		long dropGroupId = value.DropGroupId;
		if (dropGroupId != 0L)
		{
			ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
			ProtoWriter.WriteInt64(dropGroupId, dest);
		}
		// DestroyModeRankGroupId is written last as field 9, which keeps the ascending order.
		// Readers match fields by number and do not depend on that order.
		int destroyModeRankGroupId = value.DestroyModeRankGroupId;
		if (destroyModeRankGroupId != 0)
		{
			ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
			ProtoWriter.WriteInt32(destroyModeRankGroupId, dest);
		}
	}
}
