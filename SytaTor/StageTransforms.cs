/// <summary>
/// All four stage transforms differ only in which method of a they call. Each calls e first with
/// the same arguments and returns inputCount unchanged.
/// </summary>
internal sealed class StageOneTransform : BlockTransformBase {
    public StageOneTransform(TransformSettings settings) : base(settings) {
    }

    public override int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) {
        e(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
        a.a(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
        // The full input count is reported as written, so callers expect outputBuffer to hold
        // inputCount bytes starting at outputOffset.
        return inputCount;
    }
}

internal sealed class StageTwoTransform : BlockTransformBase {
    public StageTwoTransform(TransformSettings settings) : base(settings) {
    }

    public override int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) {
        e(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
        a.b(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
        return inputCount;
    }
}

internal sealed class StageThreeTransform : BlockTransformBase {
    public StageThreeTransform(TransformSettings settings) : base(settings) {
    }

    public override int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) {
        e(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
        a.c(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
        return inputCount;
    }
}

internal sealed class StageFourTransform : BlockTransformBase {
    public StageFourTransform(TransformSettings settings) : base(settings) {
    }

    public override int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset) {
        e(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
        a.d(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
        return inputCount;
    }
}
