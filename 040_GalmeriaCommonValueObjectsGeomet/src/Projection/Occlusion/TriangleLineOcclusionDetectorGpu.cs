/*
 * Decides, for each line segment, whether triangle geometry hides it by running a
 * bounding-volume-hierarchy traversal and a ray/triangle test in an OpenCL kernel. The constructor
 * creates the context, command queue, compiled program, kernel and a debug log buffer.
 * SetTriangles must then build the hierarchy and upload its nodes and triangles as long-lived
 * device buffers. Every TestOcclusion overload ends in one batch path: it copies segment endpoints
 * and per-segment maximum Z into temporary buffers, binds ten kernel arguments, launches one work
 * item per segment and reads back 0/1 flags. A CPU routine repeats the kernel's traversal and hit
 * rules on host arrays, and Dispose releases the held OpenCL handles.
 */
using Galmeria.Common.ValueObjects.Geometry;
using Galmeria.Common.ValueObjects.Geometry.Projection.Data;
using Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;
using Galmeria.Common.ValueObjects.Geometry.Projection.SweepLine;
using Silk.NET.OpenCL;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Numerics;
using System.Text;
using System.Threading;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

public sealed partial class TriangleLineOcclusionDetectorGpu : ITriangleLineOcclusionDetector, IDisposable
{
    /// <summary>
    /// Silk.NET OpenCL entry point used for every call; Dispose uses a null check on it as its
    /// guard.
    /// </summary>
    private readonly CL _cl;
    /// <summary>
    /// Raw OpenCL handles where zero means "not created". On any setup failure InitializeOpenCL
    /// zeroes all four together, and callers test _kernel, _context or _commandQueue against zero
    /// to detect an unusable detector.
    /// </summary>
    private nint _context;
    private nint _commandQueue;
    private nint _program;
    private nint _kernel;

    /// <summary>
    /// Device buffers with the serialized hierarchy, bound as kernel arguments 0 and 2.
    /// SetTriangles replaces them on every call and leaves them zero when there is no geometry.
    /// </summary>
    private nint _bvhNodeBuffer;
    private nint _bvhTriangleBuffer;
    /// <summary>
    /// Element counts of the two buffers above, passed to the kernel as arguments 1 and 3. They are
    /// reset to zero before each rebuild.
    /// </summary>
    private uint _bvhNodeCount;
    private uint _bvhTriangleCount;

    /// <summary>
    /// Host copies of the last uploaded arrays. CompareCpuGpuOcclusion treats null here as "no
    /// scene set" and returns an empty result list.
    /// </summary>
    private GpuTriangle[] _triangles;
    private GpuBvhNode[] _nodes;

    /// <summary>
    /// Must equal DEBUG_LOG_SIZE in KernelSource, which bounds every debug_log write. It also sizes
    /// _debugLogHost, so the read-back length matches the device buffer.
    /// </summary>
    const int DebugLogBufferSize = 4096; // Adjust as needed
    /// <summary>
    /// Device buffer of DebugLogBufferSize ints. It is created once in the constructor, bound as
    /// argument 9 on every batch, and copied into _debugLogHost after each run.
    /// </summary>
    private nint _debugLogBuffer;


    /// <summary>
    /// InitializeOpenCL must run first because the debug buffer is allocated in _context. A failed
    /// CreateBuffer throws with the OpenCL error code instead of leaving the handle zero.
    /// </summary>
    public unsafe TriangleLineOcclusionDetectorGpu()
    {
        _cl = CL.GetApi();
        InitializeOpenCL();

        int err;
        _debugLogBuffer = _cl.CreateBuffer(
            _context,
            MemFlags.ReadWrite,
            (nuint)(DebugLogBufferSize * sizeof(int)),
            null,
            &err
);
        if (err != (int)ErrorCodes.Success)
        {
            throw new Exception($"OpenCL Error: CreateBuffer (debug log) failed: {(ErrorCodes)err}");
        }
    }

    /// <summary>
    /// Queries the context's devices in two calls. The first passes a null buffer to learn the byte
    /// size; dividing by the pointer size gives the count, so 16 bytes on a 64-bit process means 2
    /// devices. The second call fills the array. Only the first device gets a queue, and it is
    /// written to the device ref only on success, so the caller can build the program for that same
    /// device. Every failure logs and returns zero.
    /// </summary>
    private static unsafe nint CreateCommandQueue(CL cL, nint context, ref nint device)
    {
        // Получаем размер массива устройств
        nuint deviceSize;
        int result = cL.GetContextInfo(
            context,
            ContextInfo.Devices,
            UIntPtr.Zero,
            null,
            out deviceSize
);

        if (result != 0)
        {
            Console.WriteLine("Failed call to clGetContextInfo(...,GL_CONTEXT_DEVICES,...)");
            return IntPtr.Zero;
        }

        if (deviceSize <= 0)
        {
            Console.WriteLine("No devices available.");
            return IntPtr.Zero;
        }

        // Получаем массив устройств
        nint[] devices = new nint[deviceSize / (nuint)nint.Size];
        int err;
        fixed (void* devicesPtr = devices)
        {
            err = cL.GetContextInfo(context, ContextInfo.Devices, deviceSize, devicesPtr, null);
        }

        if (err != 0)
        {
            Console.WriteLine("Failed to get device IDs");
            return IntPtr.Zero;
        }

        // Создаем очередь задач с выбранным устройством
        nint commandQueue = cL.CreateCommandQueue(context, devices[0], 0, null);
        if (commandQueue == IntPtr.Zero)
        {
            Console.WriteLine("Failed to create commandQueue for device 0");
            return IntPtr.Zero;
        }

        device = devices[0];
        return commandQueue;
    }

    /// <summary>
    /// Compiles the kernel source for the context. On a build failure it fetches the build log
    /// size, then the log itself, prints it as UTF-8 between banner lines, releases the program and
    /// returns zero. The caller sees only the zero handle, and the compiler messages appear on the
    /// console.
    /// </summary>
    private static unsafe nint CreateProgram(CL cl, nint context, nint device, string source)
    {
        nint program = cl.CreateProgramWithSource(context, 1, new[] { source }, null, null);
        if (program == IntPtr.Zero)
        {
            Console.WriteLine("Failed to create CL program from source.");
            return IntPtr.Zero;
        }

        // Passing zero devices and a null list builds the program for every device in the context,
        // which includes the device that received the queue.
        int err = cl.BuildProgram(program, 0, null, null, null, null);
        if (err != 0)
        {
            nuint logSize;
            cl.GetProgramBuildInfo(program, device, ProgramBuildInfo.BuildLog, 0, null, out logSize);

            byte[] log = new byte[logSize / sizeof(byte)];
            fixed (void* buildLogPtr = log)
            {
                cl.GetProgramBuildInfo(program, device, ProgramBuildInfo.BuildLog, logSize, buildLogPtr, null);
            }

            var logMsg = Encoding.UTF8.GetString(log);
            Console.WriteLine("=============== OpenCL Program Build Info ================");
            Console.WriteLine(logMsg);
            Console.WriteLine("==========================================================");
            cl.ReleaseProgram(program);
            return IntPtr.Zero;
        }

        return program;
    }

    /// <summary>
    /// Releases in dependency order: memory object, queue, kernel and program first, the context
    /// last. Zero handles are skipped, so a partly initialized set can be passed in.
    /// </summary>
    private static void Cleanup(CL cl, nint context, nint commandQueue, nint program, nint kernel, nint memObjects = 0)
    {
        if (memObjects != 0) cl.ReleaseMemObject(memObjects);
        if (commandQueue != 0) cl.ReleaseCommandQueue(commandQueue);
        if (kernel != 0) cl.ReleaseKernel(kernel);
        if (program != 0) cl.ReleaseProgram(program);
        if (context != 0) cl.ReleaseContext(context);
    }

    /// <summary>
    /// Creates the context, queue, program and kernel in that order, since each step needs the one
    /// before it. On failure the helpers log, every handle is torn down, and the method returns
    /// instead of throwing. The detector is then inert: later tests return empty or all-false
    /// results.
    /// </summary>
    private unsafe void InitializeOpenCL()
    {
        nint device = 0;
        _context = CreateContext(_cl);
        _commandQueue = CreateCommandQueue(_cl, _context, ref device);
        if (_commandQueue == IntPtr.Zero)
        {
            // On failure the handles are released and the fields are reset to zero, and later
            // checks look only at _kernel and _commandQueue.
            Cleanup(_cl, _context, _commandQueue, _program, _kernel);
            _context = _commandQueue = _program = _kernel = 0;
            return;
        }
        _program = CreateProgram(_cl, _context, device, KernelSource);
        if (_program == IntPtr.Zero)
        {
            Cleanup(_cl, _context, _commandQueue, _program, _kernel);
            _context = _commandQueue = _program = _kernel = 0;
            return;
        }
        // This name must match the kernel function declared in KernelSource, or creation returns
        // zero.
        _kernel = _cl.CreateKernel(_program, "test_occlusion_bvh_batch", null);
        if (_kernel == IntPtr.Zero)
        {
            Console.WriteLine("Failed to create kernel");
            Cleanup(_cl, _context, _commandQueue, _program, _kernel);
            _context = _commandQueue = _program = _kernel = 0;
            return;
        }
    }

    /// <summary>
    /// Routed through CompareCpuGpuOcclusion, so it returns an empty list when no geometry has been
    /// uploaded. Otherwise it returns one flag per segment in input order, where true means
    /// occluded.
    /// </summary>
    public List<bool> TestOcclusion(IReadOnlyList<Segment> segments, Vector3 viewDirection, CancellationToken cancellationToken = default)
    {
        return CompareCpuGpuOcclusion(segments, viewDirection).ToList();
    }

    // GPU Implementation
    private unsafe List<bool> TestOcclusionGpu(IReadOnlyList<Segment> segments, Vector3 viewDirection)
    {
        if (segments == null || segments.Count == 0)
            return new List<bool>();

        uint segmentCount = (uint)segments.Count;
        var occlusion = new List<bool>(segments.Count);
        int[] resultsArray = new int[segmentCount];

        nint memSegmentStarts = 0;
        nint memSegmentEnds = 0;
        nint memSegmentMaxZs = 0;
        nint memResultsArray = 0;

        int err;
        // Fallback keeps the result count equal to the segment count, with every segment treated
        // as not occluded.
        if (_kernel == 0 || _commandQueue == 0)
        {
            Console.WriteLine("Kernel or CommandQueue not initialized.");
            for (int i = 0; i < segments.Count; i++)
                occlusion.Add(false);
            return occlusion;
        }

        // --- Подготовка буферов ---
        var segmentStarts = new float[segmentCount * 4];
        var segmentEnds = new float[segmentCount * 4];
        var segmentMaxZs = new float[segmentCount];

        for (int i = 0; i < segmentCount; ++i)
        {
            var seg = segments[i];
            segmentStarts[i * 4] = seg.Start.X;
            segmentStarts[i * 4 + 1] = seg.Start.Y;
            segmentStarts[i * 4 + 2] = seg.Start.Z;
            segmentStarts[i * 4 + 3] = 0.0f;

            segmentEnds[i * 4] = seg.End.X;
            segmentEnds[i * 4 + 1] = seg.End.Y;
            segmentEnds[i * 4 + 2] = seg.End.Z;
            segmentEnds[i * 4 + 3] = 0.0f;

            // Maximum of the two endpoint Z values. For example, start Z 2 and end Z 5 give 5. The
            // kernel reports a hit only when the intersection Z is strictly greater than this.
            segmentMaxZs[i] = MathF.Max(seg.Start.Z, seg.End.Z);
        }

        try
        {
            // --- Создание буферов ---
            fixed (float* startsPtr = segmentStarts)
            {
                memSegmentStarts = _cl.CreateBuffer(
                    _context,
                    MemFlags.ReadOnly | MemFlags.CopyHostPtr,
                    (nuint)(segmentCount * 4 * sizeof(float)),
                    startsPtr,
                    &err
);
                if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: CreateBuffer (segment_starts) failed: {(ErrorCodes)err}");
            }
            fixed (float* endsPtr = segmentEnds)
            {
                memSegmentEnds = _cl.CreateBuffer(
                    _context,
                    MemFlags.ReadOnly | MemFlags.CopyHostPtr,
                    (nuint)(segmentCount * 4 * sizeof(float)),
                    endsPtr,
                    &err
);
                if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: CreateBuffer (segment_ends) failed: {(ErrorCodes)err}");
            }
            fixed (float* maxZPtr = segmentMaxZs)
            {
                memSegmentMaxZs = _cl.CreateBuffer(
                    _context,
                    MemFlags.ReadOnly | MemFlags.CopyHostPtr,
                    (nuint)(segmentCount * sizeof(float)),
                    maxZPtr,
                    &err
);
                if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: CreateBuffer (segment_maxZs) failed: {(ErrorCodes)err}");
            }
            // Left uninitialized on purpose: the kernel writes 0 to its own slot before
            // traversing, so every element is set by the launch.
            memResultsArray = _cl.CreateBuffer(
                _context,
                MemFlags.WriteOnly,
                (nuint)(segmentCount * sizeof(int)),
                null,
                &err
);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: CreateBuffer (results_array) failed: {(ErrorCodes)err}");

            // --- Установка аргументов ---
            Stopwatch stopwatchSetArgs = Stopwatch.StartNew();

            // Arg 0: BVH Nodes Buffer
            nint bvhNodeBuffer = _bvhNodeBuffer;
            err = _cl.SetKernelArg(_kernel, 0, (nuint)sizeof(nint), &bvhNodeBuffer);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (bvhNodes) failed with {(ErrorCodes)err}");

            // Arg 1: Number of Nodes in BVH
            uint clTempBvhNodeCount = _bvhNodeCount;
            // sizeof(uint) matches the kernel's const uint parameter.
            err = _cl.SetKernelArg(_kernel, 1, sizeof(uint), &clTempBvhNodeCount);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (numNodes) failed with {(ErrorCodes)err}");

            // Arg 2: BVH Triangles Buffer
            nint bvhTriBuffer = _bvhTriangleBuffer;
            err = _cl.SetKernelArg(_kernel, 2, (nuint)sizeof(nint), &bvhTriBuffer);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (bvhTriangles) failed with {(ErrorCodes)err}");

            // Arg 3: Number of Triangles in BVH
            uint clTempBvhTriCount = _bvhTriangleCount;
            err = _cl.SetKernelArg(_kernel, 3, sizeof(uint), &clTempBvhTriCount);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (numTriangles) failed with {(ErrorCodes)err}");

            // Arg 4: Segment Starts Buffer
            err = _cl.SetKernelArg(_kernel, 4, (nuint)sizeof(nint), &memSegmentStarts);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (segment_starts) failed with {(ErrorCodes)err}");

            // Arg 5: Segment Ends Buffer
            err = _cl.SetKernelArg(_kernel, 5, (nuint)sizeof(nint), &memSegmentEnds);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (segment_ends) failed with {(ErrorCodes)err}");

            // Arg 6: View Direction Vector (float4 in the kernel)
            Vector4 clTempViewDirection = new Vector4(viewDirection, 0.0f);
            err = _cl.SetKernelArg(_kernel, 6, (nuint)sizeof(Vector4), &clTempViewDirection);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (view_direction) failed with {(ErrorCodes)err}");

            // Arg 7: Segment MaxZs Buffer
            err = _cl.SetKernelArg(_kernel, 7, (nuint)sizeof(nint), &memSegmentMaxZs);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (segment_maxZs) failed with {(ErrorCodes)err}");

            // Arg 8: Results Array Buffer
            err = _cl.SetKernelArg(_kernel, 8, (nuint)sizeof(nint), &memResultsArray);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (results_array) failed with {(ErrorCodes)err}");

            // Arg 9 : debug_log buffer
            nint debugLogBuffer = _debugLogBuffer;
            err = _cl.SetKernelArg(_kernel, 9, (nuint)sizeof(nint), &debugLogBuffer);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: SetKernelArg (debug_log) failed with {(ErrorCodes)err}");


            stopwatchSetArgs.Stop();

            // --- Запуск ядра ---
            Stopwatch stopwatchEnqueueNDRange = Stopwatch.StartNew();
            // One work item per segment, so get_global_id(0) indexes the segment arrays. A null
            // local size lets the OpenCL implementation choose the work-group size.
            nuint globalWorkSize = segmentCount;
            err = _cl.EnqueueNdrangeKernel(_commandQueue, _kernel, 1, null, &globalWorkSize, null, 0, null, null);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: EnqueueNDRangeKernel failed with {(ErrorCodes)err}");
            stopwatchEnqueueNDRange.Stop();

            Stopwatch stopwatchFinish = Stopwatch.StartNew();
            // Blocks until the kernel has finished, so the read that follows sees completed
            // results.
            err = _cl.Finish(_commandQueue);
            if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: Finish failed with {(ErrorCodes)err}");
            stopwatchFinish.Stop();

            // --- Чтение результатов ---
            Stopwatch stopwatchReadBack = Stopwatch.StartNew();
            fixed (int* resultsPtr = resultsArray)
            {
                // The blocking flag is true, so the call returns only after the data is in
                // resultsArray. This keeps the transfer inside the fixed block that pins the
                // array.
                err = _cl.EnqueueReadBuffer(
                    _commandQueue,
                    memResultsArray,
                    true,
                    0,
                    (nuint)(segmentCount * sizeof(int)),
                    resultsPtr,
                    0,
                    null,
                    null
);
                if (err != (int)ErrorCodes.Success) throw new Exception($"OpenCL Error: EnqueueReadBuffer failed with {(ErrorCodes)err}");
            }
            stopwatchReadBack.Stop();

            Stopwatch convertStopwatch = Stopwatch.StartNew();
            for (int i = 0; i < segmentCount; ++i)
            {
                // The kernel writes only 0 or 1 per slot, and 1 means an occluding triangle was
                // found.
                occlusion.Add(resultsArray[i] == 1);
            }
            convertStopwatch.Stop();


            // Copies the whole debug log into the host mirror. The size is Length * 4 bytes, which
            // is 4096 * 4 = 16384 bytes.
            fixed (int* logPtr = _debugLogHost)
            {
                err = _cl.EnqueueReadBuffer(
                    _commandQueue,
                    _debugLogBuffer,
                    true,
                    0,
                    (nuint)(_debugLogHost.Length * 4),
                    logPtr,
                    0,
                    null,
                    null
);
                if (err != (int)ErrorCodes.Success)
                    throw new Exception($"OpenCL Error: EnqueueReadBuffer (debug log) failed: {(ErrorCodes)err}");
            }
        }
        finally
        {
            // Only the per-call buffers are released here; the hierarchy buffers and the debug log
            // persist across calls.
            Stopwatch stopwatchCleanup = Stopwatch.StartNew();
            if (memSegmentStarts != 0) _cl.ReleaseMemObject(memSegmentStarts);
            if (memSegmentEnds != 0) _cl.ReleaseMemObject(memSegmentEnds);
            if (memSegmentMaxZs != 0) _cl.ReleaseMemObject(memSegmentMaxZs);
            if (memResultsArray != 0) _cl.ReleaseMemObject(memResultsArray);
            stopwatchCleanup.Stop();
        }

        return occlusion;
    }

    /// <summary>
    /// The enumerable is materialized once so indices line up with the returned flags. The handler
    /// runs for each segment that is not occluded. A segment beyond the end of the flag list, which
    /// is every segment when no scene was set, counts as visible.
    /// </summary>
    public void TestOcclusion<TContext>(IEnumerable<Segment> segmentsEnumarable, Vector3 viewDirection, Action<TContext, Segment> visibleHandle, TContext ctx, CancellationToken cancellationToken = default)
    {
        var segments = segmentsEnumarable.ToList();
        var occlusion = TestOcclusion(segments, viewDirection, cancellationToken);
        for (int i = 0; i < segments.Count; i++)
        {
            if (i >= occlusion.Count || !occlusion[i])
                visibleHandle(ctx, segments[i]);
        }
    }

    /// <summary>
    /// Wraps the segment in a one-element batch. An empty result, as when no geometry is uploaded,
    /// yields false.
    /// </summary>
    public bool TestOcclusion(in Segment segment, Vector3 viewDirection, CancellationToken cancellationToken = default)
    {
        var segments = new List<Segment> { segment };
        var occlusion = TestOcclusion(segments, viewDirection, cancellationToken);
        return occlusion.Count > 0 && occlusion[0];
    }

    /// <summary>
    /// Sets the triangle data for occlusion testing. Converts triangle3D to GPU-friendly format.
    /// Should be called once before any occlusion tests, or whenever the scene geometry changes.
    /// </summary>
    public unsafe void SetTriangles(IReadOnlyList<Triangle3D> triangles)
    {
        // Does nothing when OpenCL setup failed, because no buffers can be created without a
        // context.
        if (_context == 0 || _kernel == 0) return;

        // Release old BVH buffers if present
        if (_bvhNodeBuffer != 0)
        {
            _cl.ReleaseMemObject(_bvhNodeBuffer);
            _bvhNodeBuffer = 0;
        }
        if (_bvhTriangleBuffer != 0)
        {
            _cl.ReleaseMemObject(_bvhTriangleBuffer);
            _bvhTriangleBuffer = 0;
        }
        _bvhNodeCount = 0;
        _bvhTriangleCount = 0;
        _nodes = null;
        _triangles = null;

        // Build BVH
        var accelerator = new BvhAccelerator(triangles);
        accelerator.SerializeForGpu(out var gpuNodes, out var gpuTriangles);

        // Both counts are reset and the old buffers released before this point, so an empty scene
        // leaves no BVH bound; _nodes and _triangles are cleared as well.
        if (gpuNodes.Length == 0 || gpuTriangles.Length == 0)
        {
            // No geometry to upload
            return;
        }

        // Upload BVH nodes
        int err;
        // The byte size is element count times struct size. The kernel's structs are 48 bytes
        // each: a node is two float4 plus six ints, a triangle is three float4. The C# GpuBvhNode
        // and GpuTriangle must have the same size and field order.
        fixed (GpuBvhNode* nodesPtr = gpuNodes)
        {
            _bvhNodeBuffer = _cl.CreateBuffer(
                _context,
                MemFlags.ReadOnly | MemFlags.CopyHostPtr,
                (nuint)(gpuNodes.Length * sizeof(GpuBvhNode)),
                nodesPtr,
                &err
);
            if (err != (int)ErrorCodes.Success)
                throw new Exception($"OpenCL Error: CreateBuffer (BVH nodes) failed: {(ErrorCodes)err}");
        }

        // Upload BVH triangles
        fixed (GpuTriangle* triPtr = gpuTriangles)
        {
            _bvhTriangleBuffer = _cl.CreateBuffer(
                _context,
                MemFlags.ReadOnly | MemFlags.CopyHostPtr,
                (nuint)(gpuTriangles.Length * sizeof(GpuTriangle)),
                triPtr,
                &err
);
            if (err != (int)ErrorCodes.Success)
                throw new Exception($"OpenCL Error: CreateBuffer (BVH triangles) failed: {(ErrorCodes)err}");
        }

        // Counts and host arrays are assigned only after both uploads succeed. A non-null _nodes
        // therefore signals a complete upload to CompareCpuGpuOcclusion.
        _bvhNodeCount = (uint)gpuNodes.Length;
        _bvhTriangleCount = (uint)gpuTriangles.Length;

        _nodes = gpuNodes;
        _triangles = gpuTriangles;
    }

    /// <summary>
    /// Not supported by this detector; geometry comes only from SetTriangles.
    /// </summary>
    public void SetScene(Scene2 scene, Vector3 viewDirection)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Returns immediately if the API object was never obtained. Otherwise it releases each nonzero
    /// handle and then zeroes them all, so a second call releases nothing.
    /// </summary>
    public void Dispose()
    {
        if (_cl == null) return;
        if (_bvhNodeBuffer != 0)
            _cl.ReleaseMemObject(_bvhNodeBuffer);
        if (_bvhTriangleBuffer != 0)
            _cl.ReleaseMemObject(_bvhTriangleBuffer);
        if (_kernel != 0)
            _cl.ReleaseKernel(_kernel);
        if (_program != 0)
            _cl.ReleaseProgram(_program);
        if (_commandQueue != 0)
            _cl.ReleaseCommandQueue(_commandQueue);
        if (_context != 0)
            _cl.ReleaseContext(_context);
        if (_debugLogBuffer != 0)
            _cl.ReleaseMemObject(_debugLogBuffer);
        _debugLogBuffer = 0;
        _bvhNodeBuffer = 0;
        _bvhTriangleBuffer = 0;
        _kernel = 0;
        _program = 0;
        _commandQueue = 0;
        _context = 0;
    }

    /// <summary>
    /// CPU-реализация BVH occlusion теста (для отладки, повторяет логику GPU/OpenCL ядра).
    /// </summary>
    private static bool[] TestOcclusionCpuBvh(
        GpuBvhNode[] nodes,
        GpuTriangle[] triangles,
        Vector3[] segmentStarts,
        Vector3[] segmentEnds,
        Vector3 viewDirection,
        float[] segmentMaxZs)
    {
        bool[] results = new bool[segmentStarts.Length];
        // Stretches the segment's box along the view direction. For viewDirection (0,0,1), viewExt
        // is (0,0,100000), so the box max Z grows by 100000. Max keeps baseMax for negative
        // components, so the box only grows on positive axes, and its minimum is never moved.
        float view_direction_extension = 100000.0f;
        for (int i = 0; i < segmentStarts.Length; i++)
        {
            Vector3 start = segmentStarts[i];
            Vector3 end = segmentEnds[i];
            float maxZ = segmentMaxZs[i];

            // --- Расширяем AABB сегмента по view_direction ---
            Vector3 baseMin = Vector3.Min(start, end);
            Vector3 baseMax = Vector3.Max(start, end);
            Vector3 viewExt = viewDirection * view_direction_extension;
            Vector3 extendedMax = Vector3.Max(baseMax, baseMax + viewExt);
            Vector3 segmentAabbMin = baseMin;
            Vector3 segmentAabbMax = extendedMax;

            // Стек для BVH-обхода (эмуляция GPU-стека)
            Stack<int> stack = new Stack<int>();
            // Index 0 is the root, matching the kernel.
            stack.Push(0); // root node index

            bool found = false;
            while (stack.Count > 0)
            {
                int nodeIdx = stack.Pop();
                var node = nodes[nodeIdx];

                // === GPU-АНАЛОГ: AABB-проверка по X, Y, Z ===
                bool intersects =
                    node.AabbMinX <= segmentAabbMax.X && node.AabbMaxX >= segmentAabbMin.X &&
                    node.AabbMinY <= segmentAabbMax.Y && node.AabbMaxY >= segmentAabbMin.Y &&
                    node.AabbMinZ <= segmentAabbMax.Z && node.AabbMaxZ >= segmentAabbMin.Z;

                if (!intersects)
                    continue;

                // A leaf's triangles are the contiguous range starting at FirstTri with TriCount
                // entries.
                if (node.IsLeaf == 1)
                {
                    for (int triIndex = 0; triIndex < node.TriCount; ++triIndex)
                    {
                        var tri = triangles[node.FirstTri + triIndex];
                        Vector3 v1 = new Vector3(tri.V1X, tri.V1Y, tri.V1Z);
                        Vector3 v2 = new Vector3(tri.V2X, tri.V2Y, tri.V2Z);
                        Vector3 v3 = new Vector3(tri.V3X, tri.V3Y, tri.V3Z);

                        // The ray starts at the segment midpoint and runs along the unnormalized
                        // viewDirection, so t is measured in multiples of that vector.
                        Vector3 rayOrigin = (start + end) * 0.5f;
                        Vector3 rayVector = viewDirection;

                        Vector3 edge1 = v2 - v1;
                        Vector3 edge2 = v3 - v1;
                        // Möller–Trumbore: a is the determinant, u and v are barycentric
                        // coordinates that must fall inside the triangle, and t ≥ 0 keeps hits
                        // ahead of the origin. Example: triangle (0,0,5),(1,0,5),(0,1,5) and
                        // segment (0.1,0.1,0)-(0.3,0.1,0) with direction (0,0,1). This gives a =
                        // -1, u = 0.2, v = 0.1 and t = 5, so the hit Z is 5. That exceeds maxZ 0,
                        // so the segment is occluded.
                        Vector3 h = Vector3.Cross(rayVector, edge2);
                        float a = Vector3.Dot(edge1, h);
                        if (Math.Abs(a) < 1e-6f) continue;
                        float f = 1.0f / a;
                        Vector3 s = rayOrigin - v1;
                        float u = f * Vector3.Dot(s, h);
                        if (u < 0f || u > 1f) continue;
                        Vector3 q = Vector3.Cross(s, edge1);
                        float v = f * Vector3.Dot(rayVector, q);
                        if (v < 0f || (u + v) > 1f) continue;
                        float t = f * Vector3.Dot(edge2, q);
                        if (t < 0f) continue;

                        Vector3 intersectionPoint = rayOrigin + rayVector * t;
                        float intersectionZ = intersectionPoint.Z;

                        bool isConnected = false;
                        const float EPS = 1e-5f;
                        // If either endpoint matches a triangle vertex in X and Y within 1e-5, the
                        // triangle is ignored for this segment. A segment therefore is not hidden
                        // by a triangle it shares a vertex with.
                        if ((Math.Abs(start.X - v1.X) < EPS && Math.Abs(start.Y - v1.Y) < EPS) ||
                            (Math.Abs(start.X - v2.X) < EPS && Math.Abs(start.Y - v2.Y) < EPS) ||
                            (Math.Abs(start.X - v3.X) < EPS && Math.Abs(start.Y - v3.Y) < EPS) ||
                            (Math.Abs(end.X - v1.X) < EPS && Math.Abs(end.Y - v1.Y) < EPS) ||
                            (Math.Abs(end.X - v2.X) < EPS && Math.Abs(end.Y - v2.Y) < EPS) ||
                            (Math.Abs(end.X - v3.X) < EPS && Math.Abs(end.Y - v3.Y) < EPS))
                        {
                            isConnected = true;
                        }
                        // Only hits whose Z is strictly above the segment's highest endpoint count
                        // as occluding.
                        if (!isConnected && intersectionZ > maxZ)
                        {
                            found = true;
                            // The break leaves the triangle loop, and the found check below ends
                            // the traversal. Together they match the kernel returning on its first
                            // hit.
                            break;
                        }
                    }
                }
                else
                {
                    // Negative indices mean "no child". The left child is pushed first, so the
                    // right child is popped and visited first.
                    if (node.LeftChild >= 0)
                        stack.Push(node.LeftChild);
                    if (node.RightChild >= 0)
                        stack.Push(node.RightChild);
                }
                if (found)
                    break;
            }
            results[i] = found;
        }
        return results;
    }

    /// <summary>
    /// Подготавливает входные данные сегментов и выполняет тест перекрытия на GPU.
    /// </summary>
    private IReadOnlyList<bool> CompareCpuGpuOcclusion(
        IReadOnlyList<Segment> segments,
        Vector3 viewDirection)
    {
        // Without uploaded geometry it returns an empty list, which the callers treat as visible
        // or false. Otherwise it delegates to the GPU batch.
        if (_nodes == null || _triangles == null)
        {
            Console.WriteLine("BVH nodes/triangles not initialized");
            return new List<bool>();
        }

        var segmentStarts = segments.Select(s => s.Start).ToArray();
        var segmentEnds = segments.Select(s => s.End).ToArray();
        var segmentMaxZs = segments.Select(s => MathF.Max(s.Start.Z, s.End.Z)).ToArray();

        return TestOcclusionGpu(segments, viewDirection);
    }

    /// <summary>
    /// The explicit interface member forwards to the public single-segment overload.
    /// </summary>
    bool ITriangleLineOcclusionDetector.TestOcclusion(in Segment segment, Vector3 viewDirection, CancellationToken cancellationToken)
    {
        return TestOcclusion(in segment, viewDirection, cancellationToken);
    }

    /// <summary>
    /// One work item per segment: it writes 0, walks the hierarchy with a fixed 64-entry stack from
    /// root 0, and applies the same extended box, ray test and shared-vertex rule as the CPU
    /// routine. It writes 1 and returns on the first occluding triangle. The struct layouts must
    /// match the C# types byte for byte, and DEBUG_LOG_SIZE must match DebugLogBufferSize.
    /// </summary>
    const string KernelSource = @"#define EPSILON_XY_COMPARE 0.00001f
#define DEBUG_LOG_SIZE 4096

inline void debug_log_write(global int* log, int idx, int value)
{
    if (idx < DEBUG_LOG_SIZE)
        log[idx] = value;
}
inline void debug_log_write_float(global int* log, int idx, float value)
{
    union { float f; int i; } u;
    u.f = value;
    if (idx < DEBUG_LOG_SIZE)
        log[idx] = u.i;
}

typedef struct {
    float4 aabbMin;
    float4 aabbMax;
    int leftChild;
    int rightChild;
    int firstTri;
    int triCount;
    int isLeaf;
    int padding;
} GpuBvhNode;

typedef struct {
    float4 v1;
    float4 v2;
    float4 v3;
} GpuTriangle;

kernel void test_occlusion_bvh_batch(
    global const GpuBvhNode* bvhNodes,      // Arg 0
    const uint numNodes,                    // Arg 1
    global const GpuTriangle* bvhTriangles, // Arg 2
    const uint numTriangles,                // Arg 3
    global const float4* segment_starts,    // Arg 4
    global const float4* segment_ends,      // Arg 5
    const float4 view_direction,            // Arg 6
    global const float* segment_maxZs,      // Arg 7
    global int* results_array,              // Arg 8
    global int* debug_log                   // Arg 9
)
{
    uint id = get_global_id(0);
    float4 current_segment_start = segment_starts[id];
    float4 current_segment_end = segment_ends[id];
    float current_maxZ = segment_maxZs[id];
    results_array[id] = 0;

    int stack[64];
    int stackPtr = 0;
    stack[stackPtr++] = 0; // root node index

    float4 ray_origin = (current_segment_start + current_segment_end) * 0.5f;
    float4 ray_vector = view_direction;

    // --- Compute extended AABB for the segment ---
    float view_direction_extension = 100000.0f;
    float4 view_ext = view_direction * view_direction_extension;

    float4 base_min = (float4)(
        fmin(current_segment_start.x, current_segment_end.x),
        fmin(current_segment_start.y, current_segment_end.y),
        fmin(current_segment_start.z, current_segment_end.z),
        0.0f
    );
    float4 base_max = (float4)(
        fmax(current_segment_start.x, current_segment_end.x),
        fmax(current_segment_start.y, current_segment_end.y),
        fmax(current_segment_start.z, current_segment_end.z),
        0.0f
    );
    float4 extended_max = (float4)(
        fmax(base_max.x, base_max.x + view_ext.x),
        fmax(base_max.y, base_max.y + view_ext.y),
        fmax(base_max.z, base_max.z + view_ext.z),
        0.0f
    );
    float4 segment_aabb_min = base_min;
    float4 segment_aabb_max = extended_max;
    // --- End extended AABB ---

    while (stackPtr > 0)
    {
        int nodeIdx = stack[--stackPtr];
        GpuBvhNode node = bvhNodes[nodeIdx];

        // AABB intersection (XYZ) with extended segment AABB
        bool intersects =
            node.aabbMin.x <= segment_aabb_max.x && node.aabbMax.x >= segment_aabb_min.x &&
            node.aabbMin.y <= segment_aabb_max.y && node.aabbMax.y >= segment_aabb_min.y &&
            node.aabbMin.z <= segment_aabb_max.z && node.aabbMax.z >= segment_aabb_min.z;

        if (!intersects)
            continue;

        if (node.isLeaf == 1)
        {
            for (int i = 0; i < node.triCount; ++i)
            {
                GpuTriangle tri = bvhTriangles[node.firstTri + i];
                float4 v1 = tri.v1;
                float4 v2 = tri.v2;
                float4 v3 = tri.v3;
                float4 edge1 = v2 - v1;
                float4 edge2 = v3 - v1;
                float4 h = cross(ray_vector, edge2);
                float a = dot(edge1, h);
                if (a == 0.0f) continue;
                float f = 1.0f / a;
                float4 s = ray_origin - v1;
                float u = f * dot(s, h);
                if(u < 0.0f || u > 1.0f) continue;
                float4 q = cross(s, edge1);
                float v = f * dot(ray_vector, q);
                if(v < 0.0f || (u + v) > 1.0f) continue;
                float t = f * dot(edge2, q);
                if(t < 0.0f) continue;
                float4 intersection_point = ray_origin + ray_vector * t;
                float intersectionZ = intersection_point.z;
                bool is_connected_to_triangle = false;
                if ( (fabs(current_segment_start.x - v1.x) < EPSILON_XY_COMPARE && fabs(current_segment_start.y - v1.y) < EPSILON_XY_COMPARE) ||
                     (fabs(current_segment_start.x - v2.x) < EPSILON_XY_COMPARE && fabs(current_segment_start.y - v2.y) < EPSILON_XY_COMPARE) ||
                     (fabs(current_segment_start.x - v3.x) < EPSILON_XY_COMPARE && fabs(current_segment_start.y - v3.y) < EPSILON_XY_COMPARE) ) {
                    is_connected_to_triangle = true;
                }
                if ( !is_connected_to_triangle &&
                     ((fabs(current_segment_end.x - v1.x) < EPSILON_XY_COMPARE && fabs(current_segment_end.y - v1.y) < EPSILON_XY_COMPARE) ||
                      (fabs(current_segment_end.x - v2.x) < EPSILON_XY_COMPARE && fabs(current_segment_end.y - v2.y) < EPSILON_XY_COMPARE) ||
                      (fabs(current_segment_end.x - v3.x) < EPSILON_XY_COMPARE && fabs(current_segment_end.y - v3.y) < EPSILON_XY_COMPARE)) ) {
                    is_connected_to_triangle = true;
                }
                bool is_intersection_valid_for_occlusion = !is_connected_to_triangle && intersectionZ > current_maxZ;
                if (is_intersection_valid_for_occlusion) {
                    results_array[id] = 1;
                    return;
                }
            }
        }
        else
        {
            if (node.leftChild >= 0) stack[stackPtr++] = node.leftChild;
            if (node.rightChild >= 0) stack[stackPtr++] = node.rightChild;
        }
    }
}";

    /// <summary>
    /// Host mirror of the device debug log with the same length, overwritten after every batch.
    /// </summary>
    int[] _debugLogHost = new int[DebugLogBufferSize];
}
