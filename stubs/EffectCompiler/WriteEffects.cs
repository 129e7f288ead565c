// Stand-in for MonoGame's effect compiler (mgfxc), which on Linux runs only under Wine with
// Windows libraries; no registry serves another. This MSBuild task writes the game's two effects,
// Shaders/CartoonEffect and Shaders/PostprocessEffect, straight into the content output as
// DesktopGL .xnb files: the MGFX format with placeholder GLSL shaders. They take every parameter
// and technique the game uses. The cartoon techniques draw the model lit (Lambert), lit in three
// bands (Toon), or as normal and depth (NormalDepth); the post-process techniques pass the scene
// through unchanged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

public class WriteEffects : Task
{
    [Required]
    public string OutputDirectory { get; set; }

    const byte Scalar = 0, Vector = 1, Matrix = 2, Object = 3;
    const byte Bool = 1, Single = 3, Texture2D = 7;
    const byte Position = 0, TextureCoordinate = 2, Normal = 3;

    class Parameter { public string Name; public byte Class, Type, Rows, Columns; }
    class Sampler { public string Name; public byte Slot, ParameterIndex; }
    class Attribute { public string Name; public byte Usage; }
    class Shader { public bool IsVertex; public string Glsl; public Sampler[] Samplers = new Sampler[0]; public byte[] Buffers = new byte[0]; public Attribute[] Attributes = new Attribute[0]; }
    class Buffer { public string Name; public short Size; public int[] Parameters; public ushort[] Offsets; }

    static Parameter Param(string name, byte class_, byte type, byte rows, byte columns)
    {
        return new Parameter { Name = name, Class = class_, Type = type, Rows = rows, Columns = columns };
    }

    const string Header = "#ifdef GL_ES\nprecision mediump float;\nprecision mediump int;\n#endif\n";

    public override bool Execute()
    {
        Directory.CreateDirectory(OutputDirectory);
        File.WriteAllBytes(Path.Combine(OutputDirectory, "CartoonEffect.xnb"), Xnb(Cartoon()));
        File.WriteAllBytes(Path.Combine(OutputDirectory, "PostprocessEffect.xnb"), Xnb(Postprocess()));
        return true;
    }

    static byte[] Cartoon()
    {
        var parameters = new[]
        {
            Param("World", Matrix, Single, 4, 4),
            Param("View", Matrix, Single, 4, 4),
            Param("Projection", Matrix, Single, 4, 4),
            Param("Texture", Object, Texture2D, 0, 0),
            Param("TextureEnabled", Scalar, Bool, 1, 1),
        };
        var buffers = new[]
        {
            new Buffer { Name = "vs_uniforms_vec4", Size = 192, Parameters = new[] { 0, 1, 2 }, Offsets = new ushort[] { 0, 64, 128 } },
            new Buffer { Name = "ps_uniforms_vec4", Size = 16, Parameters = new[] { 4 }, Offsets = new ushort[] { 0 } },
        };

        var vertex = new Shader
        {
            IsVertex = true,
            Buffers = new byte[] { 0 },
            Attributes = new[]
            {
                new Attribute { Name = "vs_v0", Usage = Position },
                new Attribute { Name = "vs_v1", Usage = Normal },
                new Attribute { Name = "vs_v2", Usage = TextureCoordinate },
            },
            Glsl = "// CartoonEffect vertex shader\n" + Header +
                "uniform vec4 vs_uniforms_vec4[12];\nuniform vec4 posFixup;\n" +
                "attribute vec4 vs_v0;\nattribute vec4 vs_v1;\nattribute vec4 vs_v2;\n" +
                "varying vec4 vTexCoord0;\nvarying vec4 vNormalDepth;\n" +
                "void main()\n{\n" +
                "    mat4 world = mat4(vs_uniforms_vec4[0], vs_uniforms_vec4[1], vs_uniforms_vec4[2], vs_uniforms_vec4[3]);\n" +
                "    mat4 view = mat4(vs_uniforms_vec4[4], vs_uniforms_vec4[5], vs_uniforms_vec4[6], vs_uniforms_vec4[7]);\n" +
                "    mat4 projection = mat4(vs_uniforms_vec4[8], vs_uniforms_vec4[9], vs_uniforms_vec4[10], vs_uniforms_vec4[11]);\n" +
                "    vec4 p = vec4(vs_v0.xyz, 1.0) * world * view * projection;\n" +
                "    vec3 normal = normalize((vec4(vs_v1.xyz, 0.0) * world).xyz);\n" +
                "    vNormalDepth = vec4(normal, p.z / p.w);\n" +
                "    vTexCoord0 = vs_v2;\n" +
                "    p.y = p.y * posFixup.y;\n    p.xy += posFixup.zw * p.w;\n    p.z = p.z * 2.0 - p.w;\n" +
                "    gl_Position = p;\n}\n",
        };

        var sampler = new[] { new Sampler { Name = "ps_s0", Slot = 0, ParameterIndex = 3 } };
        string pixelStart = Header +
            "uniform vec4 ps_uniforms_vec4[1];\nuniform sampler2D ps_s0;\n" +
            "varying vec4 vTexCoord0;\nvarying vec4 vNormalDepth;\n" +
            "void main()\n{\n" +
            "    vec4 colour = ps_uniforms_vec4[0].x > 0.5 ? texture2D(ps_s0, vTexCoord0.xy) : vec4(1.0);\n" +
            "    float light = max(dot(normalize(vNormalDepth.xyz), normalize(vec3(0.5, 1.0, 0.3))), 0.0);\n";

        var shaders = new[]
        {
            vertex,
            new Shader { Samplers = sampler, Buffers = new byte[] { 1 }, Glsl = "// CartoonEffect Lambert pixel shader\n" + pixelStart +
                "    gl_FragColor = vec4(colour.rgb * (0.3 + 0.7 * light), colour.a);\n}\n" },
            new Shader { Samplers = sampler, Buffers = new byte[] { 1 }, Glsl = "// CartoonEffect Toon pixel shader\n" + pixelStart +
                "    float band = light > 0.8 ? 1.0 : (light > 0.4 ? 0.7 : 0.4);\n" +
                "    gl_FragColor = vec4(colour.rgb * band, colour.a);\n}\n" },
            new Shader { Glsl = "// CartoonEffect NormalDepth pixel shader\n" + Header +
                "varying vec4 vTexCoord0;\nvarying vec4 vNormalDepth;\n" +
                "void main()\n{\n    gl_FragColor = vec4(normalize(vNormalDepth.xyz) * 0.5 + 0.5, vNormalDepth.w);\n}\n" },
        };

        var techniques = new[] { Tuple.Create("Lambert", 1), Tuple.Create("Toon", 2), Tuple.Create("NormalDepth", 3) };
        return Mgfx(buffers, shaders, parameters, techniques, 0);
    }

    static byte[] Postprocess()
    {
        var parameters = new[]
        {
            Param("EdgeWidth", Scalar, Single, 1, 1),
            Param("EdgeIntensity", Scalar, Single, 1, 1),
            Param("ScreenResolution", Vector, Single, 1, 2),
            Param("NormalDepthTexture", Object, Texture2D, 0, 0),
            Param("SketchThreshold", Scalar, Single, 1, 1),
            Param("SketchBrightness", Scalar, Single, 1, 1),
            Param("SketchJitter", Vector, Single, 1, 2),
            Param("SketchTexture", Object, Texture2D, 0, 0),
        };

        // A pixel shader only: SpriteBatch's own vertex shader runs with it, and SpriteBatch
        // puts the scene in texture unit 0.
        var shaders = new[]
        {
            new Shader { Glsl = "// PostprocessEffect pass-through pixel shader\n" + Header +
                "uniform sampler2D ps_s0;\nvarying vec4 vFrontColor;\nvarying vec4 vTexCoord0;\n" +
                "void main()\n{\n    gl_FragColor = texture2D(ps_s0, vTexCoord0.xy) * vFrontColor;\n}\n" },
        };

        var techniques = new[]
        {
            Tuple.Create("EdgeDetect", 0), Tuple.Create("ColorSketch", 0), Tuple.Create("MonoSketch", 0),
            Tuple.Create("EdgeDetectColorSketch", 0), Tuple.Create("EdgeDetectMonoSketch", 0),
        };
        return Mgfx(new Buffer[0], shaders, parameters, techniques, -1);
    }

    /// <summary>
    /// The MGFX body; each technique has one pass with the given pixel shader and the given
    /// vertex shader (-1: the device's current one).
    /// </summary>
    static byte[] Mgfx(Buffer[] buffers, Shader[] shaders, Parameter[] parameters, Tuple<string, int>[] techniques, int vertexShader)
    {
        var body = new MemoryStream();
        var w = new BinaryWriter(body, Encoding.UTF8);

        w.Write(buffers.Length);
        foreach (var b in buffers)
        {
            w.Write(b.Name);
            w.Write(b.Size);
            w.Write(b.Parameters.Length);
            for (int i = 0; i < b.Parameters.Length; i++)
            {
                w.Write(b.Parameters[i]);
                w.Write(b.Offsets[i]);
            }
        }

        w.Write(shaders.Length);
        foreach (var s in shaders)
        {
            w.Write(s.IsVertex);
            byte[] glsl = Encoding.ASCII.GetBytes(s.Glsl);
            w.Write(glsl.Length);
            w.Write(glsl);
            w.Write((byte)s.Samplers.Length);
            foreach (var sampler in s.Samplers)
            {
                w.Write((byte)0);
                w.Write(sampler.Slot);
                w.Write(sampler.Slot);
                w.Write(false);
                w.Write(sampler.Name);
                w.Write(sampler.ParameterIndex);
            }
            w.Write((byte)s.Buffers.Length);
            w.Write(s.Buffers);
            w.Write((byte)s.Attributes.Length);
            foreach (var a in s.Attributes)
            {
                w.Write(a.Name);
                w.Write(a.Usage);
                w.Write((byte)0);
                w.Write((short)0);
            }
        }

        w.Write(parameters.Length);
        foreach (var p in parameters)
        {
            w.Write(p.Class);
            w.Write(p.Type);
            w.Write(p.Name);
            w.Write("");
            w.Write(0);
            w.Write(p.Rows);
            w.Write(p.Columns);
            w.Write(0);
            w.Write(0);
            // Each Bool and Single parameter gets Rows × Columns zero floats as its initial value
            // (16 for a 4×4 matrix, one for a scalar, none for a texture), whereas mgfxc stores
            // whatever initial value the effect source declares.
            if (p.Type == Bool || p.Type == Single)
                for (int i = 0; i < p.Rows * p.Columns; i++)
                    w.Write(0f);
        }

        w.Write(techniques.Length);
        foreach (var t in techniques)
        {
            w.Write(t.Item1);
            w.Write(0);
            w.Write(1);
            w.Write("P0");
            w.Write(0);
            w.Write(vertexShader);
            w.Write(t.Item2);
            // These three flags say the pass carries no blend, depth-stencil or rasterizer state,
            // so drawing keeps whatever states the device already has; a pass compiled by mgfxc
            // stores any states its effect source sets.
            w.Write(false);
            w.Write(false);
            w.Write(false);
        }
        w.Flush();

        byte[] bodyBytes = body.ToArray();
        var mgfx = new MemoryStream();
        var m = new BinaryWriter(mgfx);
        m.Write(Encoding.ASCII.GetBytes("MGFX"));
        m.Write((byte)10);
        m.Write((byte)0);
        m.Write(Key(bodyBytes));
        m.Write(bodyBytes);
        m.Write(Encoding.ASCII.GetBytes("MGFX"));
        m.Flush();
        return mgfx.ToArray();
    }

    /// <summary>
    /// The device caches effects by this key, so each effect's comes from its own bytes.
    /// </summary>
    static int Key(byte[] bytes)
    {
        int hash = unchecked((int)2166136261);
        foreach (byte b in bytes)
            hash = unchecked((hash ^ b) * 16777619);
        return hash;
    }

    static byte[] Xnb(byte[] mgfx)
    {
        var payload = new MemoryStream();
        var w = new BinaryWriter(payload, Encoding.UTF8);
        w.Write((byte)1);
        w.Write("Microsoft.Xna.Framework.Content.EffectReader, MonoGame.Framework");
        w.Write(0);
        w.Write((byte)0);
        w.Write((byte)1);
        w.Write(mgfx.Length);
        w.Write(mgfx);
        w.Flush();

        var file = new MemoryStream();
        var f = new BinaryWriter(file);
        f.Write(Encoding.ASCII.GetBytes("XNBd"));
        f.Write((byte)5);
        f.Write((byte)0);
        f.Write((int)(10 + payload.Length));
        f.Write(payload.ToArray());
        f.Flush();
        return file.ToArray();
    }
}
